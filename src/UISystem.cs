/*
 * Keeps the state of a single popup. Showing another one replaces the title, message and both
 * callbacks.
 */
using System;

namespace Zaltanix.IdleMarket.UI
{
    public class UISystem
    {
        public PopupSystem Popups { get; private set; } = new();
    }

    public class PopupSystem
    {
        // Null while no popup is shown.
        public string TitleKey { get; private set; }
        public string MessageKey { get; private set; }
        private Action onYes, onNo;

        public void ShowBinaryChoicePopup(string titleKey, string messageKey, Action onYes, Action onNo)
        {
            TitleKey = titleKey;
            MessageKey = messageKey;
            this.onYes = onYes;
            this.onNo = onNo;
        }

        public void HideCurrentPopup()
        {
            TitleKey = MessageKey = null;
        }

        /// <summary>
        /// Yes only runs onYes, so the popup stays unless that callback hides it. No hides it
        /// first, then runs onNo. Pressing before any popup was shown hits a null callback and
        /// throws.
        /// </summary>
        public void PressButton(bool yes)
        {
            if (yes) {
                onYes();
            } else {
                HideCurrentPopup();
                onNo();
            }
        }
    }
}
