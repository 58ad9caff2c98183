/*
 * Builds the object graph. A single message bus is shared by the market, which publishes on it,
 * and the review system, which receives it along with the UI and tutorial systems.
 */
using UnityEngine;

namespace Zaltanix.IdleMarket
{
    public class GameBootstrap : MonoBehaviour
    {
        public Utils.ReviewSystem ReviewSystem { get; private set; }

        /// <summary>
        /// ReviewSystem stays null until this runs, so callers must invoke Awake first.
        /// </summary>
        public void Awake()
        {
            var messageBus = new Zaltanix.Messaging.MessageBus();
            ReviewSystem = new Utils.ReviewSystem(new Market.MarketSystem(messageBus), new UI.UISystem(),
                messageBus, new Tutorial.TutorialSystem());
        }
    }
}
