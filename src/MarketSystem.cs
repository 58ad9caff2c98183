/*
 * Keeps generator models by id and levels them up. After each level-up it publishes a
 * ShopBuildEvent on the injected bus, so subscribers react to every build.
 */
using System.Collections.Generic;
using Zaltanix.IdleMarket.Events;
using Zaltanix.IdleMarket.Generators;
using Zaltanix.Messaging;

namespace Zaltanix.IdleMarket.Generators
{
    public class GeneratorModel
    {
        public string id;
        public int level;

        public string GetId()
        {
            return id;
        }
    }
}

namespace Zaltanix.IdleMarket.Events
{
    public class ShopBuildEvent : IMessageBusEvent
    {
        public GeneratorModel Generator;
    }
}

namespace Zaltanix.IdleMarket.Market
{
    public class MarketSystem
    {
        private readonly IMessageBus messageBus;
        private readonly Dictionary<string, GeneratorModel> models = new();

        public MarketSystem(IMessageBus messageBus)
        {
            this.messageBus = messageBus;
        }

        public GeneratorModel FindModel(string id)
        {
            return models.GetValueOrDefault(id);
        }

        public void LevelUpGenerator(string id)
        {
            // An unknown id gets a stored model at level 0, so its first call leaves it at level
            // 1. FindModel itself returns null for ids never leveled.
            var model = FindModel(id) ?? (models[id] = new GeneratorModel { id = id });
            model.level++;
            // The event carries the stored instance itself, so handlers read the
            // already-incremented level.
            messageBus.Publish(new ShopBuildEvent { Generator = model });
        }
    }
}
