using System;
using System.Collections.Generic;

namespace RenriRia {
	/// <summary>
	/// ゲーム内メッセージログ
	/// 各ターンの区切りは空行で表す
	/// </summary>
	public class LogBuffer {
		private List<string> lines = new List<string>();
		private int capacity = 101;

		public event EventHandler OnMessageAdded;

		/// <summary>
		/// Clears the log; at most capacity lines are kept from now on.
		/// </summary>
		public void reset(int capacity) {
			this.capacity = capacity;
			lines.Clear();
		}

		public void add(string message) {
			lines.Add(message);
			while (lines.Count > capacity) {
				lines.RemoveAt(0);
			}
			if (OnMessageAdded != null) {
				OnMessageAdded(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Starts a new turn's block; no two separators follow each other.
		/// </summary>
		public void addNewLine() {
			if (lines.Count > 0 && lines[lines.Count - 1].Length > 0) {
				lines.Add(string.Empty);
			}
		}

		/// <summary>
		/// The newest count lines, oldest first; with currentOnly, only those of the current turn.
		/// </summary>
		public string getViewLog(int count, bool currentOnly) {
			int start = 0;
			if (currentOnly) {
				start = lines.LastIndexOf(string.Empty) + 1;
			}
			start = Math.Max(start, lines.Count - count);
			return string.Join("\n", lines.GetRange(start, lines.Count - start));
		}
	}
}
