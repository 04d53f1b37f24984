using System;
using System.Resources;

namespace Util
{
	/// <summary>
	/// Reads the strings embedded for a type.
	/// </summary>
	public class ResourceLoader
	{
		private ResourceManager mResourceManager;

		public ResourceLoader(Type type)
		{
			mResourceManager = new ResourceManager(type);
		}

		public string ResolveString(string name)
		{
			return mResourceManager.GetString(name);
		}
	}
}
