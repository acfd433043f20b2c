// Stand-in for the tweening library's namespace: the scripts import it and call nothing from it.
namespace DG.Tweening { }
