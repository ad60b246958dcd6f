// Stand-in for namespaces the scripts only name in a `using`; each holds a placeholder so it exists.
namespace UnityEngine.UIElements { class Placeholder { } }
namespace UnityEngine.Rendering { class Placeholder { } }
namespace UnityEngine.PlayerLoop { class Placeholder { } }
namespace Unity.Jobs { class Placeholder { } }
