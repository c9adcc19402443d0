/*
 * Animates one bone's rotation from keyframes stored as time/angle pairs and blends toward the
 * keyed angle by alpha. Apply does nothing before the first key and holds the last key after it.
 * Between keys it interpolates the short way around the circle.
 */
using System.Collections.Generic;

namespace Spine {
public class RotateTimeline : CurveTimeline {
	public int BoneIndex {
		get { return boneIndex; }
		set { boneIndex = value; }
	}

	public float[] Frames {
		get { return frames; }
		set { frames = value; }
	}

	internal int boneIndex;
	internal float[] frames;

	static protected int LAST_FRAME_TIME = -2;
	static protected int FRAME_VALUE = 1;

	public RotateTimeline (int frameCount)
		: base(frameCount) {
		// Two floats per keyframe: time, then angle.
		frames = new float[frameCount << 1];
	}

	/** Sets the time and angle of the specified keyframe. */
	public void SetFrame (int frameIndex, float time, float angle) {
		frameIndex <<= 1;
		frames[frameIndex] = time;
		frames[frameIndex + 1] = angle;
	}

	override public void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha) {

		float[] frames = this.frames;
		if (time < frames[0]) return; // Time is before first frame.

		Bone bone = skeleton.bones[boneIndex];

		if (time >= frames[frames.Length - 2]) { // Time is after last frame.
			float amount = bone.data.rotation + frames[frames.Length - 1] - bone.rotation;
			// Wrapped into -180..180 so the bone turns the short way toward the last key.
			while (amount > 180)
				amount -= 360;
			while (amount < -180)
				amount += 360;
			bone.rotation += amount * alpha;
			return;
		}

		// Interpolate between the last frame and the current frame.
		int frameIndex = Animation.binarySearch(frames, time, 2);
		// frameIndex is used as the next key's time slot, and the slot before it holds the
		// previous angle. Example: keys at 0 and 1 with time 0.25 give percent 0.25.
		float prevFrameValue = frames[frameIndex - 1];
		float frameTime = frames[frameIndex];
		float percent = 1 - (time - frameTime) / (frames[frameIndex + RotateTimeline.LAST_FRAME_TIME] - frameTime);
		percent = GetCurvePercent((frameIndex >> 1) - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

		float amount2 = frames[frameIndex + RotateTimeline.FRAME_VALUE] - prevFrameValue;
		// Keys at 170 and -170 give -340, which wraps to 20, so the bone turns 20 degrees through
		// 180 rather than 340 degrees back.
		while (amount2 > 180)
			amount2 -= 360;
		while (amount2 < -180)
			amount2 += 360;
		amount2 = bone.data.rotation + (prevFrameValue + amount2 * percent) - bone.rotation;
		while (amount2 > 180)
			amount2 -= 360;
		while (amount2 < -180)
			amount2 += 360;
		bone.rotation += amount2 * alpha;
	}
}
}
