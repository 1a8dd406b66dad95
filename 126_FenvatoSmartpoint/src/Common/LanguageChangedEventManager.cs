/*
 * Delivers LanguageChanged notifications from a TranslationManager through WPF's weak event
 * pattern, so the source does not keep listeners added through AddListener alive. The base class
 * calls StartListening when a source gets its first listener and StopListening when it loses its
 * last one. In between, OnLanguageChanged hands each raised event to DeliverEvent, which passes it
 * to the registered listeners.
 */
using System;
using System.Windows;

namespace Fenvato.Smartpoint.Common
{
    public class LanguageChangedEventManager : WeakEventManager
    {

        public static void AddListener(TranslationManager source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(TranslationManager source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            DeliverEvent(sender, e);
        }

        protected override void StartListening(object source)
        {
            // The cast needs a TranslationManager source, which the static AddListener and
            // RemoveListener methods enforce through their parameter types.
            TranslationManager typedSource = (TranslationManager)source;
            typedSource.LanguageChanged += OnLanguageChanged;
        }

        protected override void StopListening(object source)
        {
            TranslationManager typedSource = (TranslationManager)source;
            typedSource.LanguageChanged -= OnLanguageChanged;
        }

        /// <summary>
        /// Returns the manager registered with the WPF weak event table, and on first use creates
        /// and registers one, so later calls share that instance.
        /// </summary>
        private static LanguageChangedEventManager CurrentManager
        {
            get
            {
                Type managerType = typeof(LanguageChangedEventManager);
                LanguageChangedEventManager manager = (LanguageChangedEventManager)GetCurrentManager(managerType);

                if (manager == null)
                {
                    manager = new LanguageChangedEventManager();
                    SetCurrentManager(managerType, manager);
                }

                return manager;
            }
        }
    }
}
