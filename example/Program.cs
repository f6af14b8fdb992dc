using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs the game in real time, 60 frames a second, and feeds it the commands typed on stdin one
/// after another; a command's frames (a wait) run before the next command.
/// </summary>
public static class Program {

	const int FRAMES_PER_SECOND = 60;

	static volatile bool _inputEnded;

	public static void Main() {
		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		Thread reader = new Thread(() => {
			string line;
			while ((line = System.Console.In.ReadLine()) != null) {
				lines.Enqueue(line);
			}
			_inputEnded = true;
		});
		reader.IsBackground = true;

		ExampleScenes.Start();
		reader.Start();

		TypedInput input = new TypedInput();
		int framesLeft = 0;
		long frame = 0;
		Stopwatch clock = Stopwatch.StartNew();
		while (!input.QuitRequested && !Host.QuitRequested) {
			if (framesLeft == 0) {
				string line;
				if (lines.TryDequeue(out line)) {
					framesLeft = input.Execute(line);
					continue;
				}
				if (_inputEnded && lines.IsEmpty) {
					break;
				}
			}
			Host.Step();
			if (framesLeft > 0) {
				framesLeft--;
			}
			frame++;
			long ahead = frame * 1000 / FRAMES_PER_SECOND - clock.ElapsedMilliseconds;
			if (ahead > 0) {
				Thread.Sleep((int)ahead);
			}
		}
	}
}
