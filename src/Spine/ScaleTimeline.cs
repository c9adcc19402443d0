/*
 * Animates one bone's X and Y scale from keyframes of time, X and Y, reusing TranslateTimeline's
 * frame storage and constants. Keyed values act as offsets where 1 means the setup scale.
 */
using System.Collections.Generic;

namespace Spine {

public class ScaleTimeline : TranslateTimeline {
	public ScaleTimeline (int frameCount)
		: base(frameCount) {
	}

	override public void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha) {
		float[] frames = this.frames;
		if (time < frames[0]) return; // Time is before first frame.

		Bone bone = skeleton.bones[boneIndex];

		if (time >= frames[frames.Length - 3]) { // Time is after last frame.
			// The keyed scale is added to setup scale minus one: setup 2 with key 1.5 targets 2.5.
			// Alpha 1 sets that value, and alpha 0.5 moves halfway toward it.
			bone.scaleX += (bone.data.scaleX - 1 + frames[frames.Length - 2] - bone.scaleX) * alpha;
			bone.scaleY += (bone.data.scaleY - 1 + frames[frames.Length - 1] - bone.scaleY) * alpha;
			return;
		}

		// Interpolate between the last frame and the current frame.
		int frameIndex = Animation.binarySearch(frames, time, 3);
		float prevFrameX = frames[frameIndex - 2];
		float prevFrameY = frames[frameIndex - 1];
		float frameTime = frames[frameIndex];
		// Percent runs from 0 at the previous key to 1 at the next and is clamped before the curve
		// is applied.
		float percent = 1 - (time - frameTime) / (frames[frameIndex + TranslateTimeline.LAST_FRAME_TIME] - frameTime);
		percent = GetCurvePercent(frameIndex / 3 - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

		bone.scaleX += (bone.data.scaleX - 1 + prevFrameX + (frames[frameIndex + TranslateTimeline.FRAME_X] - prevFrameX) * percent - bone.scaleX) * alpha;
		bone.scaleY += (bone.data.scaleY - 1 + prevFrameY + (frames[frameIndex + TranslateTimeline.FRAME_Y] - prevFrameY) * percent - bone.scaleY) * alpha;
	}
}
}
