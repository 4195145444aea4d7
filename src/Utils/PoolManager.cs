using System;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils
{
	/// <summary>
	/// Pools of prefab instances by resource path. Idle instances are inactive and outlive scenes;
	/// a pool grows when empty, and instances destroyed with a scene are replaced.
	/// </summary>
	public class PoolManager
	{
		private static PoolManager _sInstance;

		private readonly Dictionary<string, Stack<GameObject>> mPools = new Dictionary<string, Stack<GameObject>>();
		private readonly Dictionary<GameObject, string> mPathsByInstance = new Dictionary<GameObject, string>();

		public static PoolManager Instance
		{
			get
			{
				if (_sInstance == null)
				{
					_sInstance = new PoolManager();
				}

				return _sInstance;
			}
		}

		public void CreatePool(string path, int size)
		{
			if (mPools.ContainsKey(path))
			{
				return;
			}

			mPools[path] = new Stack<GameObject>();
			for (int i = 0; i < size; i++)
			{
				Push(CreateInstance(path));
			}
		}

		/// <summary>
		/// Pops T's pool, found through the [PoolElementDescriptor] on T.
		/// </summary>
		public T PopWithoutPoolElement<T>() where T : Component
		{
			var descriptor = (PoolElementDescriptorAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(PoolElementDescriptorAttribute));
			CreatePool(descriptor.Path, descriptor.Size);
			return Pop(descriptor.Path).GetComponent<T>();
		}

		public T PopWithoutPoolElementOutsideDatabase<T>(string path) where T : Component
		{
			CreatePool(path, PoolElementDescriptorAttribute.DEFAULT_SIZE);
			return Pop(path).GetComponent<T>();
		}

		/// <summary>
		/// Deactivates a popped instance and keeps it for the next Pop.
		/// </summary>
		public void Push(GameObject instance)
		{
			instance.SetActive(false);
			instance.transform.parent = null;
			UnityEngine.Object.DontDestroyOnLoad(instance);
			mPools[mPathsByInstance[instance]].Push(instance);
		}

		private GameObject Pop(string path)
		{
			var pool = mPools[path];
			GameObject instance = null;
			while (instance == null && pool.Count > 0)
			{
				instance = pool.Pop();
			}

			if (instance == null)
			{
				instance = CreateInstance(path);
			}

			instance.SetActive(true);
			return instance;
		}

		private GameObject CreateInstance(string path)
		{
			var instance = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
			mPathsByInstance[instance] = path;
			return instance;
		}
	}
}
