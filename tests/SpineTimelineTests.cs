/*
 * Checks Spine's RotateTimeline and ScaleTimeline on a one-bone skeleton: before the first key the
 * bone keeps its value, between keys it is interpolated, and after the last key it holds. Rotation
 * takes the shorter turn, and scale keys are applied on top of the bone's setup scale minus 1.
 */
using Spine;
using Xunit;

namespace Tests
{
	// Plug-in and service stand-ins: the game's timelines pose a bone from their keys.
	public class SpineTimelineTests
	{
		static Bone NewBone(float rotation)
		{
			// A setup scaleX of 2 makes the scale test see the offset from setup; scaleY 1 leaves
			// Y equal to its key.
			return new Bone(new BoneData("bone") { rotation = rotation, scaleX = 2, scaleY = 1 });
		}

		[Fact]
		public void RotateTimelineHoldsEndsInterpolatesAndTurnsTheShortWay()
		{
			Bone bone = NewBone(0);
			var skeleton = new Skeleton(bone);
			var timeline = new RotateTimeline(3) { BoneIndex = 0 };
			timeline.SetFrame(0, 1, 90);
			timeline.SetFrame(1, 2, 350);
			timeline.SetFrame(2, 3, 10);

			bone.rotation = 45;
			// Time 0.5 is before the first key at 1, so the 45 set by hand stays.
			timeline.Apply(skeleton, 0, 0.5f, null, 1);
			Assert.Equal(45, bone.rotation);

			timeline.Apply(skeleton, 0, 1.5f, null, 1);
			// From 90 to 350 the short way is -100, so halfway gives 90 - 50 = 40.
			Assert.Equal(40, bone.rotation, 3);

			// 350 to 10 goes up through 0/360, not down through 180.
			timeline.Apply(skeleton, 0, 2.5f, null, 1);
			Assert.Equal(0, (bone.rotation % 360 + 360) % 360, 3);

			timeline.Apply(skeleton, 0, 5, null, 1);
			// Past the last key at 3 the last value, 10, holds.
			Assert.Equal(10, (bone.rotation % 360 + 360) % 360, 3);
		}

		[Fact]
		public void ScaleTimelineHoldsEndsAndInterpolatesFromSetup()
		{
			Bone bone = NewBone(0);
			var skeleton = new Skeleton(bone);
			var timeline = new ScaleTimeline(2);
			timeline.SetFrame(0, 1, 1, 1);
			timeline.SetFrame(1, 2, 2, 3);

			bone.scaleX = 5;
			timeline.Apply(skeleton, 0, 0.5f, null, 1);
			// Before the first key the hand-set 5 stays.
			Assert.Equal(5, bone.scaleX);
			Assert.Equal(1, bone.scaleY);

			// Keys add to setup minus 1: setup 2 with a key of 1.5 gives 2.5.
			timeline.Apply(skeleton, 0, 1.5f, null, 1);
			Assert.Equal(2.5f, bone.scaleX, 3);
			// Halfway, Y's key is 2 and its setup is 1: 1 + 2 - 1 = 2.
			Assert.Equal(2, bone.scaleY, 3);

			timeline.Apply(skeleton, 0, 9, null, 1);
			// After the last key, X is 2 + 2 - 1 = 3 and Y is 1 + 3 - 1 = 3.
			Assert.Equal(3, bone.scaleX, 3);
			Assert.Equal(3, bone.scaleY, 3);
		}
	}
}
