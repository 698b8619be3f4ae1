// The start: loads scene "Title", runs frames in real time and feeds the commands read from standard input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
	const float FrameTime = 1f / 30f;

	public static int Main(string[] args)
	{
		BlockingCollection<string> lines = new BlockingCollection<string>();
		// ReadLine blocks, so a background thread queues the lines; CompleteAdding at end of input
		// lets the loop stop once the queue is empty.
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.In.ReadLine()) != null)
				lines.Add(line);
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		Scenes.Register();
		Application.LoadLevel("Title");

		Commands commands = new Commands();
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0, waitUntil = 0;
		while (!commands.Quit && !EngineHost.HasQuit) {
			double now = clock.Elapsed.TotalSeconds;
			// Steps by real elapsed time, capped at 0.1 s so that a slow command does not make one
			// long step.
			EngineHost.Step((float)Math.Min(now - last, 0.1));
			last = now;
			// Runs at most one command per frame, once the seconds Run returned have passed or
			// WaitOver reports the wait done.
			if (now >= waitUntil || commands.WaitOver()) {
				string line;
				if (lines.TryTake(out line))
					waitUntil = now + commands.Run(line);
				else if (lines.IsCompleted)
					break;
			}
			double rest = FrameTime - (clock.Elapsed.TotalSeconds - now);
			if (rest > 0)
				Thread.Sleep(TimeSpan.FromSeconds(rest));
		}
		EngineHost.Quit();
		return 0;
	}
}
