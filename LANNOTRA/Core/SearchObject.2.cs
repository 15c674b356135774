/*
 * Holds plain data in public fields: search settings starting at zero except cc at 10, two search
 * flags starting false, and a remote COM number with each instance's own CIO list.
 */
using System.Collections.Generic;


namespace LANNOTRA
{
    /// <summary>
    /// 載入於10205接收到的協定格式，主要記錄內容包含各參考變數，為JStream中sM變數取代成此類別，目的是於Search 時使用，在IserMain focus後顯示instatusBar.Text，應視為私域變數
    /// </summary>
    public class SearchObject
    {
        public short aa = 0, cc = 10, parity = 0, checksum = 0, protocol = 0;
        public bool searched = false, secondSearch = false;
    }

    /// <summary>
    /// tcp連線作COMN對應的物件
    /// </summary>
    public class tcpCOMObject
    {
        public short remoteCOMNum = 0;
        public List<CIO> searchIOList = new List<CIO>();//防止clone同一個model，最後搜尋一樣的東西
    }
}
