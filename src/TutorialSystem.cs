/*
 * Holds a settable flag saying whether any tutorial runs.
 */
namespace Zaltanix.IdleMarket.Tutorial
{
    public class TutorialSystem
    {
        public bool IsAnyTutorialRunning { get; set; }
    }
}
