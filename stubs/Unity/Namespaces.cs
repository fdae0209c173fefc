// Stand-in for the Unity engine, 2D Toolkit and Google Play Games: namespaces the game imports
// but uses nothing from. A namespace only reaches another assembly through a type in it, so each
// holds an empty internal one.
namespace UnityEngine.SceneManagement { internal static class Imported {} }
namespace UnityEngine.UI { internal static class Imported {} }
namespace tk2dRuntime { internal static class Imported {} }
namespace GooglePlayGames.BasicApi { internal static class Imported {} }
namespace GooglePlayGames.OurUtils { internal static class Imported {} }
