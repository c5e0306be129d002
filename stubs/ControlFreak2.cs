// Stand-in for the ControlFreak2 touch-input asset: a pressed button is down in the next frame only.
namespace ControlFreak2 {
	public static class CF2Input {
		static string pressed;
		static int pressedFrame;

		public static void PressButton (string name) {
			pressed = name;
			pressedFrame = UnityEngine.Time.frameCount + 1;
		}
		public static bool GetButtonDown (string name) => name == pressed && UnityEngine.Time.frameCount == pressedFrame;
	}
}
