using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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

		protected Play()
		{
			Host.Reset(Data);
			FreshStatics();
		}

		// 每个测试像新启动的进程：游戏脚本的静态字段回到首次加载时的值
		static List<Tuple<FieldInfo, object>> initial;
		protected static void FreshStatics()
		{
			if (initial == null)
				initial = typeof(Global).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
					.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => Tuple.Create(f, Copy(f.GetValue(null)))).ToList();
			foreach (var s in initial) s.Item1.SetValue(null, Copy(s.Item2));
		}
		static object Copy(object v)
		{
			if (v is IDictionary || v is IList && !(v is Array)) return Activator.CreateInstance(v.GetType(), v);
			return v is Array ? ((Array)v).Clone() : v;
		}

		/// <summary>The start as the README runs it: intro scene loaded on this test's data folder.</summary>
		protected void Start(int w = 1280, int h = 720) { Program.Start(Data, w, h); }

		protected static string Run(string command) { return Program.Run(command); }

		/// <summary>What ACT writes to standard error, where the game's log goes.</summary>
		protected static string Logged(Action act)
		{
			TextWriter old = Console.Error;
			var w = new StringWriter();
			Console.SetError(w);
			try { act(); } finally { Console.SetError(old); }
			return w.ToString();
		}

		public void Dispose()
		{
			if (Directory.Exists(Data)) Directory.Delete(Data, true);
		}
	}
}
