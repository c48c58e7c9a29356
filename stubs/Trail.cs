// Stand-in for the trail renderer PigeonCoopToolkit.Effects.Trails.Trail (the skid marks): plain, it
// keeps whether it emits. Not the plug-in's code.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class Trail : MonoBehaviour
	{
		public bool Emit;

		internal override string Describe () => Emit ? "trail emitting" : null;
	}
}
