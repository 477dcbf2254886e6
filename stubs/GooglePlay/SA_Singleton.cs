// Stand-in for Stan's Assets' singleton bases (SA_Singleton, ISN_Singleton): `instance`/`Instance` makes a GameObject with T on first use, kept by DontDestroyOnLoad.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}

	public static T Instance { get { return instance; } }
}

public abstract class ISN_Singleton<T> : SA_Singleton<T> where T : MonoBehaviour { }
