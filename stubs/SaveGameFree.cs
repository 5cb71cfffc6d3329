// Stand-in for the Save Game Free plug-in: PlayUIMgr names its examples' namespace and uses nothing of it.
namespace BayatGames.SaveGameFree.Examples
{
}
