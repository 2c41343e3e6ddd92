/*
 * Enums for pull-to-refresh: the gesture's action and the refresh stage.
 */
namespace GarreRia.Droid.Controls
{
		public enum RefreshAction
		{
		NONE,
		PULL_DOWN_REFRESH,
		PULL_UP_LOAD_MORE
	}


	public enum RefreshState 
	{ 
		DOWN_PULL_REFRESH, // 下拉刷新
		RELEASE_REFRESH,   // 松开刷新
		REFRESHING         // 正在刷新
	};
}
