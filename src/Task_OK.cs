/*
 * Hides a clicked task entry by moving its parent up to y 11110, then slides the remaining entries
 * along x to close the gap. OnClick reads the parent's name to decide which of taskItemA and
 * taskItemB move. A y above 9000 marks an entry as already hidden.
 */
using UnityEngine;

public class Task_OK : MonoBehaviour {
	public GameObject taskItemA;
	public GameObject taskItemB;
	private Transform clickedItem;

	void OnClick () {
		// 将当前的任务隐藏掉
		clickedItem = gameObject.transform.parent;
		// Only y changes here, so the x read below is still the clicked item's original slot.
		clickedItem.localPosition = new Vector3 (clickedItem.localPosition.x, 11110, 0);
		if (clickedItem.name.Equals ("TaskItem3")) {
		} else if (clickedItem.name.Equals ("TaskItem2")) {
			taskItemA.transform.localPosition = new Vector3 (
				clickedItem.localPosition.x,
				taskItemA.transform.localPosition.y,
				taskItemA.transform.localPosition.z
			);
		} else if (clickedItem.name.Equals ("TaskItem1")) {
			// 如果任务3已经没有了，那么就把任务2的位置暂时给任务3
			if (taskItemA.transform.localPosition.y > 9000) {
				taskItemB.transform.localPosition = new Vector3 (
					clickedItem.localPosition.x,
					taskItemB.transform.localPosition.y,
					taskItemB.transform.localPosition.z
				);
			} else {
				// Both entries are still shown, so B takes A's slot and then A takes the freed
				// slot. A's x must be read before it is overwritten.
				taskItemB.transform.localPosition = new Vector3 (
				taskItemA.transform.localPosition.x,
				taskItemB.transform.localPosition.y,
				taskItemB.transform.localPosition.z
			);
				taskItemA.transform.localPosition = new Vector3 (
					clickedItem.localPosition.x,
					taskItemA.transform.localPosition.y,
					taskItemA.transform.localPosition.z
				);
			}
		}
	}   // end OnClick
}
