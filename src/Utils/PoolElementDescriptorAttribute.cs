using System;

namespace peldador.Utils
{
	/// <summary>
	/// The prefab path and starting size of a pooled component's pool.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PoolElementDescriptorAttribute : Attribute
	{
		public const int DEFAULT_SIZE = 1;

		private readonly string _mPath;
		private readonly int _mSize;

		public PoolElementDescriptorAttribute(string path)
			: this(path, DEFAULT_SIZE)
		{
		}

		public PoolElementDescriptorAttribute(string path, int size)
		{
			_mPath = path;
			_mSize = size;
		}

		/// <summary>
		/// The third argument is not used.
		/// </summary>
		public PoolElementDescriptorAttribute(string path, int size, object unused)
			: this(path, size)
		{
		}

		public string Path
		{
			get { return _mPath; }
		}

		public int Size
		{
			get { return _mSize; }
		}
	}
}
