/*
 * Keeps one shared component of type T per scene. The Instance getter reuses the cached value,
 * otherwise searches the scene, and as a last resort creates a new GameObject carrying T and logs
 * a warning.
 */
using UnityEngine;

namespace CommonLib
{
	/// <summary>
	/// Singleton.
	/// </summary>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public class Singleton<T> : BaseTask where T : BaseTask
	{
		protected static T instance;

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static T Instance {
			get {
				if (instance == null)
				{
					// FindObjectOfType returns any active T already in the scene, so an object
					// placed in the editor is reused instead of duplicated.
					instance = (T)FindObjectOfType(typeof(T));

					if (instance == null)
					{
						GameObject obj = new GameObject();
						obj.AddComponent(typeof(T));
						obj.name = typeof(T).ToString();
						Debug.LogWarning("An instance of " + typeof(T) + 
							" is needed in the scene, but there is none.");
						
						instance = obj.GetComponent<T>();
					}
				}
				return instance;
			}
		}
		
		protected void Awake()
		{
			if (instance != null && instance != this)
			{
				// Destroying the whole GameObject, not just the component, removes a duplicate
				// along with everything attached to it.
				Destroy(gameObject);
			}
			else
			{
				instance = GetComponent<T>();
			}
		}
	}
}
