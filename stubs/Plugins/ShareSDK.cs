// Stand-in for the ShareSDK share service plug-in (with its MiniJSON helper): only the members the
// game's scripts call. There is no share service here: the share menu answers the handler at once
// with ResponseState.Fail and an error code and message, unless a test chose another answer.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace cn.sharesdk.unity3d {

	public enum PlatformType {
		SinaWeibo = 1,
		WeChat = 22,
		WeChatMoments = 23,
		WeChatFavorites = 37,
		Any = 99,
	}

	public enum ResponseState {
		Success = 1,
		Fail = 2,
		Cancel = 3,
	}

	public enum MenuArrowDirection {
		Up = 1,
	}

	public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

	public class ShareSDK {
		/// <summary>
		/// What the game set up, kept as given.
		/// </summary>
		public static string callbackObjectName;
		public static string appKey;
		public static Dictionary<PlatformType, Hashtable> platformConfigs = new Dictionary<PlatformType, Hashtable>();

		/// <summary>
		/// Test side: the answer of the next showShareMenu only (then back to Fail).
		/// </summary>
		public static ResponseState NextAnswer = ResponseState.Fail;

		public static void setCallbackObjectName(string objectName) { callbackObjectName = objectName; }

		public static void open(string key) { appKey = key; }

		public static void setPlatformConfig(PlatformType type, Hashtable configInfo) { platformConfigs[type] = configInfo; }

		public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler) {
			ResponseState state = NextAnswer;
			NextAnswer = ResponseState.Fail;
			PlatformType type = types != null && types.Length > 0 ? types[0] : PlatformType.Any;
			Hashtable error = null;
			if (state == ResponseState.Fail) {
				error = new Hashtable();
				error["error_code"] = -1;
				error["error_msg"] = "no share service";
			}
			if (resultHandler != null) resultHandler(state, type, state == ResponseState.Success ? content : null, error, true);
		}
	}

	public class MiniJSON {
		public static string jsonEncode(object json) { return JsonSerializer.Serialize(Plain(json)); }

		/// <summary>
		/// Hashtables become string-keyed dictionaries and other lists plain lists, so that
		/// System.Text.Json writes them as objects and arrays.
		/// </summary>
		static object Plain(object value) {
			if (value is IDictionary) {
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (DictionaryEntry entry in (IDictionary)value) dict[entry.Key.ToString()] = Plain(entry.Value);
				return dict;
			}
			if (value is IList) {
				List<object> list = new List<object>();
				foreach (object item in (IList)value) list.Add(Plain(item));
				return list;
			}
			return value;
		}
	}
}
