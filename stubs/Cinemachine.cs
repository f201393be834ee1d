// Stand-in for Cinemachine: a free-look camera's priority; nothing moves.
namespace Cinemachine { public class CinemachineFreeLook : UnityEngine.MonoBehaviour { public int Priority; } }
