/*
 * Turns popup callbacks from a Java popup event manager into C# events. LiveOpsPopupEventManager
 * passes itself as the listener to the plugin class. The plugin reads the current activity from
 * UnityPlayer and builds the Java manager with that activity and a wrapper around the listener.
 * When Java reports a popup click or a cancel-button click, the matching explicit interface method
 * raises OnPopupClick or OnCancelPopupBtnClick, with this manager as the sender.
 */
using System;
using UnityEngine;

namespace IgaworksUnityAOS.IgaworksUnityAOS.IgawLiveOpsPopupEventManager {
    class LiveOpsPopupEventManagerPlugin
    {
        private AndroidJavaObject popupEventMgrAndroidObject;

        public LiveOpsPopupEventManagerPlugin(IgawLiveOpsPopupUnityEventListener listener)
        {
            var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var activity = up.GetStatic<AndroidJavaObject>("currentActivity");
            popupEventMgrAndroidObject = new AndroidJavaObject("com.igaworks.unity.plugin.IgawLiveOpsPopupEventManager",activity, new AJPLiveOpsPopupUnityEventListener(listener));
        }
    }

    class LiveOpsPopupEventManager : IgawLiveOpsPopupUnityEventListener
    {
        /// <summary>
        /// Both events start with an empty handler, so they are never null before anyone
        /// subscribes.
        /// </summary>
        public event EventHandler<EventArgs> OnPopupClick = delegate {};
        public event EventHandler<EventArgs> OnCancelPopupBtnClick = delegate {};

        private LiveOpsPopupEventManagerPlugin mLiveOpsPopupEventManagerPlugin;

        public LiveOpsPopupEventManager(){
            this.mLiveOpsPopupEventManagerPlugin = new LiveOpsPopupEventManagerPlugin(this);
        }
        void IgawLiveOpsPopupUnityEventListener.onPopupClick(){   
            if(OnPopupClick != null)
                OnPopupClick(this, EventArgs.Empty);
        }
        void IgawLiveOpsPopupUnityEventListener.onCancelPopupBtnClick(){
            if(OnCancelPopupBtnClick != null)
                OnCancelPopupBtnClick(this, EventArgs.Empty);
        }
    }
}
