// Stand-in for namespaces the game's files import and do not use (Unity UI, DOTween, EZObjectPools, iTS).
namespace UnityEngine.UI { }
namespace DG.Tweening { }
namespace EZObjectPools { }
namespace iTS.Main { }
