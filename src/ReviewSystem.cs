/*
 * Prompts the player to rate the app on Google Play, at most three times and never again once they
 * accept. The constructor subscribes to shop-build events. When such an event arrives for a
 * generator at level 1, the opt-in flag is set and no tutorial is running, it calls AskForReview.
 * AskForReview counts the attempt and shows a yes/no popup. The flag, the ask count and the
 * reviewed state are kept in PlayerPrefs, so they persist across sessions.
 */
using System;
using Zaltanix.IdleMarket.Events;
using Zaltanix.IdleMarket.Generators;
using Zaltanix.IdleMarket.Market;
using Zaltanix.IdleMarket.Tutorial;
using Zaltanix.IdleMarket.UI;
using Zaltanix.Messaging;
using UnityEngine;

namespace Zaltanix.IdleMarket.Utils
{
    public class ReviewSystem
    {
        public MarketSystem MarketSystem { get; private set; }
        public UISystem UISystem { get; private set; }
        public IMessageBus MessageBus { get; private set; }
        public TutorialSystem TutorialSystem { get; private set; }

        public bool HasToAskForReviewOnShopBuild {
            // A missing key reads as 0, so the flag defaults to false until something sets it.
            get { return PlayerPrefs.GetInt(AskForReviewOnShopBuildKey) == 1; }
            set { PlayerPrefs.SetInt(AskForReviewOnShopBuildKey, value ? 1 : 0); }
        }

        public int AskCount {
            get { return PlayerPrefs.GetInt(AskCountKey); }
            private set { PlayerPrefs.SetInt(AskCountKey, value); }
        }

        public bool HasReviewed {
            get { return PlayerPrefs.GetInt(HasReviewedKey) == 1; }
            private set { PlayerPrefs.SetInt(HasReviewedKey, value ? 1 : 0); }
        }

        /// <summary>
        /// With the count starting at 0, prompts happen at counts 0, 1 and 2, which makes three in
        /// total.
        /// </summary>
        private const int AskCountMax = 3;
        private const string AskForReviewOnShopBuildKey = "REVIEW_ASK_ON_SHOP_BUILD";
        private const string ReviewTitleKey = "REVIEW_TITLE";
        private const string ReviewMessageKey = "REVIEW_DESCRIPTION";
        private const string AskCountKey = "REVIEW_ASK_COUNT";
        private const string HasReviewedKey = "REVIEW_HAS_REVIEWED";

        private const string GooglePlayAppURL = "market://details?id=com.example.storeapp";

        public ReviewSystem(MarketSystem marketSystem, UISystem uiSystem,
            IMessageBus messageBus, TutorialSystem tutorialSystem)
            {
            MarketSystem = marketSystem;
            UISystem = uiSystem;
            MessageBus = messageBus;
            TutorialSystem = tutorialSystem;
            MessageBus.Subscribe<ShopBuildEvent>(OnGeneratorLeveledUp);
        }

        public void AskForReview(Action onFinished = null)
            {
            // The count is raised before the popup is shown, so a dismissed prompt still uses up
            // one attempt.
            if (!HasReviewed && AskCount < AskCountMax) {
                AskCount++;
                AskForAndroidReview(onFinished);
                return;
            }
            // When no prompt is due, the callback runs at once so the caller still continues.
            onFinished?.Invoke();
            }

        private void OnGeneratorLeveledUp(IMessageBusEvent eventData)
            {
            if (!HasToAskForReviewOnShopBuild) return;
            if (TutorialSystem.IsAnyTutorialRunning) return;

            var castedEvent = eventData as ShopBuildEvent;
            if (castedEvent == null) return;

            // The event's generator is looked up as its market model so its current level can be
            // read.
            var generator = MarketSystem.FindModel(castedEvent.Generator.GetId());
            if (generator == null) return;

            // Level 1 marks a freshly built shop, so later level-ups do not trigger a prompt.
            if (generator.level == 1) {
                OnShopBuilt(generator);
            }
        }

        private void OnShopBuilt(GeneratorModel model) {
            AskForReview();
        }

        /// <summary>
        /// Calls to this method, including the one in AskForReview, are removed at compile time
        /// unless UNITY_ANDROID is defined.
        /// </summary>
        [System.Diagnostics.Conditional("UNITY_ANDROID")]
        private void AskForAndroidReview(Action onFinished = null)
        {
            UISystem.Popups.ShowBinaryChoicePopup(
                ReviewTitleKey,
                ReviewMessageKey,
                () => {
                    // Accepting sets HasReviewed, which blocks every later prompt regardless of
                    // the ask count.
                    HasReviewed = true;
                    Application.OpenURL(GooglePlayAppURL);
                    UISystem.Popups.HideCurrentPopup();
                    onFinished?.Invoke();
                },
                () => {
                    // Declining only runs the callback, and the ask count alone limits further
                    // prompts.
                    onFinished?.Invoke();
                });
        }
    }

}
