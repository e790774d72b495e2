/// <summary>
/// Shared globals and utilities of the game.
/// </summary>
namespace BballGlobalsAndUtils {
}
