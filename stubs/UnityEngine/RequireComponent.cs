// Stand-in for Unity's RequireComponent attribute (UnityEngine): AddComponent adds the required component first.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		internal readonly Type requiredComponent;

		public RequireComponent(Type requiredComponent) {
			this.requiredComponent = requiredComponent;
		}
	}
}
