// Stand-in for Facebook.Unity.Example.MenuBase (the Facebook SDK's example menus' base).
using UnityEngine;

namespace Facebook.Unity.Example
{
    /// <summary>An example menu: draws its buttons in OnGUI and logs each SDK answer.</summary>
    public abstract class MenuBase : MonoBehaviour
    {
        protected abstract void GetGui();

        protected void OnGUI()
        {
            GetGui();
        }

        protected bool Button(string label)
        {
            return GUILayout.Button(label);
        }

        protected void HandleResult(IResult result)
        {
            if (result == null)
                Debug.Log("Facebook result: none");
            else if (!string.IsNullOrEmpty(result.Error))
                Debug.Log("Facebook result error: " + result.Error);
            else
                Debug.Log("Facebook result: " + result.RawResult);
        }
    }
}
