using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts on a fresh engine and an empty data folder, as a new player would.</summary>
	public abstract class Play : IDisposable
	{
		protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

		protected Play() { Host.Reset(Data); }

		/// <summary>The start as the README runs it: intro scene loaded on this test's data folder.</summary>
		protected void Start(int w = 1280, int h = 720) { Program.Start(Data, w, h); }

		protected static string Run(string command) { return Program.Run(command); }

		public void Dispose()
		{
			if (Directory.Exists(Data)) Directory.Delete(Data, true);
		}
	}
}
