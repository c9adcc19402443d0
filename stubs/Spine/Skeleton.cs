// Stand-in for the Spine runtime: the bones, key search and timelines that src/Spine builds on,
// written from what the game's callers need. Not the Spine runtime's code. Curves are never set by
// the game, so every key pair is interpolated linearly.
using System.Collections.Generic;

namespace Spine
{
	/// <summary>An event keyed on a timeline. The game fires none.</summary>
	public class Event
	{
	}

	/// <summary>A bone's setup pose.</summary>
	public class BoneData
	{
		public string name;
		public float rotation;
		public float scaleX = 1;
		public float scaleY = 1;
		public float x;
		public float y;

		public BoneData(string name)
		{
			this.name = name;
		}
	}

	/// <summary>A bone's current pose, starting at its setup pose.</summary>
	public class Bone
	{
		public BoneData data;
		public float rotation;
		public float scaleX;
		public float scaleY;
		public float x;
		public float y;

		public Bone(BoneData data)
		{
			this.data = data;
			rotation = data.rotation;
			scaleX = data.scaleX;
			scaleY = data.scaleY;
			x = data.x;
			y = data.y;
		}
	}

	public class Skeleton
	{
		public List<Bone> bones;

		public Skeleton(params Bone[] bones)
		{
			this.bones = new List<Bone>(bones);
		}
	}

	public static class Animation
	{
		/// <summary>
		/// Index (a multiple of step) of the first key whose time, values[index], is greater than
		/// target. Keys are in time order; callers ensure target lies before the last key.
		/// </summary>
		public static int binarySearch(float[] values, float target, int step)
		{
			int low = 0;
			int high = values.Length / step - 1;
			while (low < high)
			{
				int middle = (low + high) / 2;
				if (values[middle * step] > target)
					high = middle;
				else
					low = middle + 1;
			}
			return low * step;
		}
	}

	public abstract class CurveTimeline
	{
		public CurveTimeline(int frameCount)
		{
		}

		/// <summary>Eases percent (0..1) between key frameIndex and the next: linear here.</summary>
		public float GetCurvePercent(int frameIndex, float percent)
		{
			return percent;
		}

		public abstract void Apply(Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);
	}

	/// <summary>Moves a bone: three floats a key (time, x, y), added to the setup position.</summary>
	public class TranslateTimeline : CurveTimeline
	{
		// Offsets from a key's time to the previous key's time and to this key's values.
		protected const int LAST_FRAME_TIME = -3;
		protected const int FRAME_X = 1;
		protected const int FRAME_Y = 2;

		protected internal int boneIndex;
		protected internal float[] frames;

		public TranslateTimeline(int frameCount)
			: base(frameCount)
		{
			frames = new float[frameCount * 3];
		}

		public void SetFrame(int frameIndex, float time, float x, float y)
		{
			frameIndex *= 3;
			frames[frameIndex] = time;
			frames[frameIndex + FRAME_X] = x;
			frames[frameIndex + FRAME_Y] = y;
		}

		public override void Apply(Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha)
		{
			float[] keys = frames;
			if (time < keys[0])
				return;
			Bone bone = skeleton.bones[boneIndex];
			float keyX, keyY;
			int last = keys.Length - 3;
			if (time >= keys[last])
			{
				keyX = keys[last + FRAME_X];
				keyY = keys[last + FRAME_Y];
			}
			else
			{
				int next = Animation.binarySearch(keys, time, 3);
				int previous = next + LAST_FRAME_TIME;
				float percent = (time - keys[previous]) / (keys[next] - keys[previous]);
				percent = GetCurvePercent(next / 3 - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));
				keyX = keys[previous + FRAME_X] + (keys[next + FRAME_X] - keys[previous + FRAME_X]) * percent;
				keyY = keys[previous + FRAME_Y] + (keys[next + FRAME_Y] - keys[previous + FRAME_Y]) * percent;
			}
			bone.x += (bone.data.x + keyX - bone.x) * alpha;
			bone.y += (bone.data.y + keyY - bone.y) * alpha;
		}
	}
}
