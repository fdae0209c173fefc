// Namespaces that the game's files import; nothing in them is used.
namespace DG {}
namespace GameLib {}
namespace NetHelper {}
