using UnityEngine;

/// <summary>
/// Shows the content of every item whose uniformId equals the given id and deactivates all the
/// others; items sharing an id are all shown.
/// </summary>
public class UniformAwareView : MonoBehaviour
{
	[System.Serializable]
	public class Item{
		public CharacterUniformId uniformId;
		public GameObject content;
	}

	public Item[] items;

	public void SetUniform(CharacterUniformId id){
		foreach(Item i in items){
			i.content.SetActive(i.uniformId == id);
		}
	}
}
