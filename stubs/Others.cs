// Stand-ins for the VolumetricLines asset (the line's end point), the Boo runtime's string
// addition, and the UnityScript.Lang namespace that two scripts import.
namespace VolumetricLines
{
	public class VolumetricLineBehavior : UnityEngine.MonoBehaviour
	{
		public UnityEngine.Vector3 m_endPos;
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
	}
}

namespace UnityScript.Lang
{
	// The namespace only: changeAmmo and Explosion import it and use nothing from it.
	internal static class Imported { }
}
