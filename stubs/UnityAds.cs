// Plain stand-in for the ad service: the component on the object UnityAds. It shows no ad; it says
// that a video was asked for and counts the requests.
namespace UnityEngine
{
	public class UnityAds : MonoBehaviour
	{
		public int videosAsked;

		void ShowUnityVideo()
		{
			videosAsked++;
			print("UnityAds: a video was asked for");
		}
	}
}
