// Stand-in for Unity Ads in test mode (a load is reported on a later frame, a show reports start
// then complete) and for Unity's EventSystems pointer events that the host sends.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum UnityAdsLoadError { INITIALIZE_FAILED, INTERNAL_ERROR, INVALID_ARGUMENT, NO_FILL, TIMEOUT, UNKNOWN }
    public enum UnityAdsShowError { NOT_INITIALIZED, NOT_READY, VIDEO_PLAYER_ERROR, INVALID_ARGUMENT, NO_CONNECTION, ALREADY_SHOWING, INTERNAL_ERROR, TIMEOUT, UNKNOWN }
    public enum UnityAdsShowCompletionState { SKIPPED, COMPLETED, UNKNOWN }


    public interface IUnityAdsLoadListener
    {
        void OnUnityAdsAdLoaded(string placementId);
        void OnUnityAdsFailedToLoad(string placementId, UnityAdsLoadError error, string message);
    }

    public interface IUnityAdsShowListener
    {
        void OnUnityAdsShowFailure(string placementId, UnityAdsShowError error, string message);
        void OnUnityAdsShowStart(string placementId);
        void OnUnityAdsShowClick(string placementId);
        void OnUnityAdsShowComplete(string placementId, UnityAdsShowCompletionState showCompletionState);
    }

    public static class Advertisement
    {
        static readonly HashSet<string> loaded = new HashSet<string>();
        static bool isInitialized;

        /// The service in test mode, as the game initializes it: every load fills.
        public static void Initialize(string gameId, bool testMode = false)
        {
            // gameId and testMode are ignored, and initialization is immediate and cannot fail,
            // unlike Unity, which initializes asynchronously.
            isInitialized = true;
        }

        public static void Load(string placementId, IUnityAdsLoadListener listener)
        {
            bool ready = isInitialized;
            Later(() =>
            {
                if (!ready) { listener.OnUnityAdsFailedToLoad(placementId, UnityAdsLoadError.INITIALIZE_FAILED, "not initialized"); return; }
                loaded.Add(placementId);
                listener.OnUnityAdsAdLoaded(placementId);
            });
        }

        public static void Show(string placementId, IUnityAdsShowListener listener)
        {
            if (!loaded.Remove(placementId)) { listener.OnUnityAdsShowFailure(placementId, UnityAdsShowError.NOT_READY, "not loaded"); return; }
            listener.OnUnityAdsShowStart(placementId);
            // Completion is always reported as COMPLETED and no click is ever sent, whereas Unity
            // reports what the viewer did.
            Later(() => listener.OnUnityAdsShowComplete(placementId, UnityAdsShowCompletionState.COMPLETED));
        }

        static void Later(System.Action action) => System.Threading.SynchronizationContext.Current.Post(_ => action(), null);

        internal static void Reset() { loaded.Clear(); isInitialized = false; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { public static EventSystem current; }
    public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}
