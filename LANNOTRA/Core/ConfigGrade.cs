namespace LANNOTRA
{
    // Enumeration  ConfigGrade
    public enum ConfigGrade{
	    pollingOK = -1,				// 當前是有效polling連結
	    normalConfigOK = 0,			// Port與模組的連線都OK
	    normalConfigError = 1,		// 無法取得任何模組回應
	    communicationConfigOK = 2,	// 固定Port讀到不同模組回應
	    communicationConfigError = 3,	// 固定保留的Port可以偵測到模組回應, 但是設定值不一致
	    pollingError = 4,			// 固定PollingPort, 但是模組無回應
    
	    possibleInitConfig = 5,		// 偵測到將PollingPort指向模組會有回應提示訊息
	    zbConfig = 6,				// ZigBee模組
		initOpenDetect = 7,			// Open初始設定
	    detectHardwareConfig = 8,	// 偵測模組的Port設定

	    // Offline
	    offlineVersionSupport = 20
    };
}
