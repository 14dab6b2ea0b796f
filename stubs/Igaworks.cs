// Stand-in for the IGAWorks LiveOps popup plug-in (IgaworksUnityAOS): the listener interface and the Java proxy that forwards popup events to it.
namespace IgaworksUnityAOS.IgaworksUnityAOS.IgawLiveOpsPopupEventManager
{
	public interface IgawLiveOpsPopupUnityEventListener
	{
		void onPopupClick();
		void onCancelPopupBtnClick();
	}

	/// <summary>What the Java side calls when the popup is tapped or closed; each call goes on to the listener.</summary>
	public class AJPLiveOpsPopupUnityEventListener : UnityEngine.AndroidJavaProxy
	{
		readonly IgawLiveOpsPopupUnityEventListener m_Listener;

		public AJPLiveOpsPopupUnityEventListener(IgawLiveOpsPopupUnityEventListener listener)
		{
			m_Listener = listener;
		}

		public void onPopupClick()
		{
			m_Listener.onPopupClick();
		}

		public void onCancelPopupBtnClick()
		{
			m_Listener.onCancelPopupBtnClick();
		}
	}
}
