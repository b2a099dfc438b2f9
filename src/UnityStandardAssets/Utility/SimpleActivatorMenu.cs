namespace UnityStandardAssets.Utility
{
	/// <summary>
	/// Keeps exactly one entry of objects active; the label shows the active one's name.
	/// </summary>
	public class SimpleActivatorMenu : UnityEngine.MonoBehaviour
	{
		// A simple menu that cycles through the given scene objects,
		// keeping only one of them active at a time
		public UnityEngine.GUIText camSwitchButton;
		public UnityEngine.GameObject[] objects;

		private int m_CurrentActiveObject;


		private void OnEnable()
		{
			// active object starts as first object
			m_CurrentActiveObject = 0;
			camSwitchButton.text = objects[m_CurrentActiveObject].name;
		}

		public void NextCamera()
		{
			// Wraps after the last entry, so with three objects the index runs 0, 1, 2, 0.
			int nextactiveobject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

			for (int i = 0; i < objects.Length; i++)
			{
				objects[i].SetActive(i == nextactiveobject);
			}

			m_CurrentActiveObject = nextactiveobject;
			camSwitchButton.text = objects[m_CurrentActiveObject].name;
		}
	}
}
