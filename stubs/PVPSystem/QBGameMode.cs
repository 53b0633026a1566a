// Stand-in for PVPSystem's QBGameMode: the game mode number (0 = the ordinary game) that the game reads.
namespace PVPSystem
{
    public class QBGameMode
    {
        public static int mode;
    }
}
