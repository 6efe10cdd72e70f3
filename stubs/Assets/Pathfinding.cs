// Stand-in for the A* Pathfinding asset: the scripts import its namespace and use none of its types.
namespace Pathfinding { }
