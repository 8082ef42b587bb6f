// Stand-in for All The Tags (Pigeon Coop Toolkit): a Tags component gives an object several tags.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace PigeonCoopToolkit.AllTheTags
{
	public class Tags : MonoBehaviour
	{
		public List<string> tags = new List<string>();

		public static ReadOnlyCollection<GameObject> FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (Tags t in FindObjectsOfType<Tags>())
				if (t.tags.Contains(tag)) found.Add(t.gameObject);
			return found.AsReadOnly();
		}
	}

	public static class TagExtensions
	{
		public static bool HasTag (this GameObject gameObject, string tag)
		{
			Tags t = gameObject.GetComponent<Tags>();
			return t && t.tags.Contains(tag);
		}
	}
}
