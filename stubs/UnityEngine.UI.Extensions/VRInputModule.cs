// Stand-in for UnityEngine.UI.Extensions.VRInputModule: the VR cursor's pointer events go to the object's handlers.
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
	public class VRInputModule : MonoBehaviour
	{
		public static Vector3 cursorPosition;
		public static void PointerEnter(GameObject obj) => PointerInput.Enter(obj);
		public static void PointerExit(GameObject obj) => PointerInput.Exit(obj);
		public static void PointerSubmit(GameObject obj) => PointerInput.Click(obj);
	}
}
