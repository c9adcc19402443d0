// Stand-in for the Spine runtime's AnimationState and its engine component SkeletonAnimation,
// written from what the game's callers need. Not the Spine runtime's code. There is no skeleton
// data, so every animation lasts one second; only the timing and the Start, Complete and End events
// are kept, on a single track (index 0).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		const float Duration = 1f;

		// A subscribed handler. Removing one flags it, so a dispatch already under way skips it.
		sealed class Handler
		{
			public Delegate method;
			public bool removed;
		}

		sealed class Entry
		{
			public string name;
			public bool loop;
			public float time;
			public int loops;
			public bool ended;
		}

		readonly List<Handler> starts = new List<Handler>();
		readonly List<Handler> ends = new List<Handler>();
		readonly List<Handler> completes = new List<Handler>();
		Entry current;

		public event StartEndDelegate Start
		{
			add { Add(starts, value); }
			remove { Remove(starts, value); }
		}

		public event StartEndDelegate End
		{
			add { Add(ends, value); }
			remove { Remove(ends, value); }
		}

		public event CompleteDelegate Complete
		{
			add { Add(completes, value); }
			remove { Remove(completes, value); }
		}

		public void RemoveAllEvents()
		{
			Clear(starts);
			Clear(ends);
			Clear(completes);
		}

		/// <summary>
		/// Replaces the current entry (an empty name leaves none), raising End for the old entry if
		/// it had not ended, then Start for the new one. If an End handler sets an animation itself,
		/// that entry is ended in turn and this call's animation still wins.
		/// </summary>
		internal void SetAnimation(string name, bool loop)
		{
			Entry old;
			while ((old = current) != null && !old.ended)
			{
				old.ended = true;
				RaiseStartEnd(ends);
			}
			if (string.IsNullOrEmpty(name))
			{
				current = null;
				return;
			}
			current = new Entry { name = name, loop = loop };
			RaiseStartEnd(starts);
		}

		/// <summary>
		/// Advances the current entry. Complete is raised at the end of each loop; a non-looping
		/// entry then raises End once. Stops as soon as a handler replaces the entry.
		/// </summary>
		internal void Update(float delta)
		{
			Entry entry = current;
			if (entry == null || entry.ended)
				return;
			entry.time += delta;
			while (current == entry && !entry.ended && entry.time >= (entry.loops + 1) * Duration)
			{
				entry.loops++;
				foreach (Handler h in Snapshot(completes))
					if (!h.removed)
						((CompleteDelegate)h.method)(this, 0, entry.loops);
				if (current != entry || entry.ended || entry.loop)
					continue;
				entry.ended = true;
				RaiseStartEnd(ends);
			}
		}

		void RaiseStartEnd(List<Handler> handlers)
		{
			foreach (Handler h in Snapshot(handlers))
				if (!h.removed)
					((StartEndDelegate)h.method)(this, 0);
		}

		// Handlers added during a dispatch wait for the next one.
		static Handler[] Snapshot(List<Handler> handlers)
		{
			return handlers.Count == 0 ? Array.Empty<Handler>() : handlers.ToArray();
		}

		static void Add(List<Handler> handlers, Delegate value)
		{
			if (value == null)
				return;
			foreach (Delegate d in value.GetInvocationList())
				handlers.Add(new Handler { method = d });
		}

		// Like a delegate's -=: the last matching subscription goes; an unknown one is ignored.
		static void Remove(List<Handler> handlers, Delegate value)
		{
			if (value == null)
				return;
			Delegate[] parts = value.GetInvocationList();
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				int index = handlers.FindLastIndex(h => h.method.Equals(parts[i]));
				if (index < 0)
					continue;
				handlers[index].removed = true;
				handlers.RemoveAt(index);
			}
		}

		static void Clear(List<Handler> handlers)
		{
			foreach (Handler h in handlers)
				h.removed = true;
			handlers.Clear();
		}
	}
}

/// <summary>The engine component that plays a skeleton's animation (global namespace, as in the plug-in).</summary>
public class SkeletonAnimation : MonoBehaviour
{
	public string AnimationName;
	public bool loop;

	// Not a public field, so Instantiate does not share it: each copy makes its own.
	Spine.AnimationState m_state;

	public Spine.AnimationState state
	{
		get
		{
			if (m_state == null)
				m_state = new Spine.AnimationState();
			return m_state;
		}
	}

	/// <summary>(Re)starts AnimationName with the current loop flag.</summary>
	public void Reset()
	{
		state.SetAnimation(AnimationName, loop);
	}

	void Update()
	{
		state.Update(Time.deltaTime);
	}
}
