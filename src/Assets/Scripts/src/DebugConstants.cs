/*
 * Compile-time debug switches, all false; as const they are inlined wherever read.
 */
namespace Assets.Scripts.src
{
  public class DebugConstants
  {
    public const bool AI_DEBUG_MODE = false;
    public const bool AI_SHIFTING_DEBUG_MODE = false;
    public const bool LEDEBOARD_DEBUG_MODE = false;
    public const bool MULTIPLAYER_DEBUG_MODE = false;
  }
}
