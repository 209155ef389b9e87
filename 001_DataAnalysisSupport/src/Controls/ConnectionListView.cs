/*
 * Shows a checkbox list view with one checked item for each connection record held by the
 * DatabaseManager singleton. It adds one extra "all connect" item when at least one unit address
 * belongs to no connection. CheckedAddressList turns the checked item texts back into addresses: a
 * connection item gives its own address plus its connected units' addresses, and the all-connect
 * item gives every unit address that no connection covers. Initialize fills ConnectInfoList and
 * the items, so it runs before CheckedAddressList reads them; if the manager is null, no items are
 * added.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Databases.ReadTables;
using DataAnalysisSupport.Managers;
using DataAnalysisSupport.Properties;

namespace DataAnalysisSupport.Controls
{
    /// <summary>接続リストビュー</summary>
    public class ConnectionListView : ListView
    {
        /// <summary>接続情報リスト</summary>
        public List<MonitorConnectInfo.ConnectInfoRecord> ConnectInfoList
        {
            get { return connectInfoList; }
            private set { connectInfoList = value; }
        }
        /// <summary>
        /// Backing list taken from the manager in Initialize; it stays null when the manager is
        /// null, but then there are no items that could reach it.
        /// </summary>
        private List<MonitorConnectInfo.ConnectInfoRecord> connectInfoList;
        /// <summary>チェックされたアドレスリスト</summary>
        public List<string> CheckedAddressList
        {
            get
            {
                List<string> recordList = new List<string>();
                foreach (ListViewItem item in CheckedItems)
                {
                    // The all-connect item maps to units outside every connection rather than to
                    // one connection record.
                    if (item.Text == ConnectInfoConsts.AllConnectText)
                    {
                        DatabaseManager manager = DatabaseManager.GetInstance();
                        manager.UnitInfoList.ForEach(unitInfo =>
                        {
                            // Find returns null when no connection address equals the unit
                            // address, so IsNullOrEmpty is true and the uncovered unit is added.
                            // GetAllAddress is rebuilt for each unit.
                            if (string.IsNullOrEmpty(GetAllAddress().Find(allAddress => allAddress == unitInfo.Address)))
                            {
                                recordList.Add(unitInfo.Address);
                            }
                        });
                    }
                    else
                    {
                        // Matches by the item text, so every connection whose Unit equals that
                        // text adds its addresses. Duplicate addresses are not removed.
                        ConnectInfoList.ForEach(connectInfo =>
                        {
                            if (connectInfo.Unit == item.Text)
                            {
                                recordList.Add(connectInfo.Address);
                                connectInfo.ConnectUnitList.ForEach(unit =>
                                {
                                    recordList.Add(unit.Address);
                                });
                            }
                        });
                    }
                }
                return recordList;
            }
        }
        /// <summary>コンストラクタ</summary>
        public ConnectionListView() : base()
        {
            Initialize();
        }

        /// <summary>初期化</summary>
        public void Initialize()
        {
            CheckBoxes = true;
            MultiSelect = false;
            View = View.List;
            DatabaseManager manager = DatabaseManager.GetInstance();
            if (manager != null)
            {
                ConnectInfoList = manager.ConnectInfoList;
                Items.Clear();
                ConnectInfoList.ForEach(ShowConnectInfoRecord);
                // Looks for a unit whose address is neither a connection address nor one of its
                // connected units; the break after the add keeps the all-connect item to at most
                // one.
                foreach (MonitorUnitInfo.UnitInfoRecord unitInfo in manager.UnitInfoList)
                {
                    bool exist = false;
                    foreach (MonitorConnectInfo.ConnectInfoRecord connect in manager.ConnectInfoList)
                    {
                        if (connect.Address == unitInfo.Address || connect.ConnectUnitList.Exists(connectUnit => connectUnit.Address == unitInfo.Address))
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (!exist)
                    {
                        // Items.Add returns the new ListViewItem, so it starts checked like the
                        // connection items.
                        Items.Add(ConnectInfoConsts.AllConnectText).Checked = true;
                        break;
                    }
                }
            }
        }

        /// <summary>アドレスリストを作成する</summary>
        /// <returns>アドレスリスト</returns>
        private List<string> GetAllAddress()
        {
            // Flattens every connection address and every connected-unit address into one list, in
            // connection order.
            List<string> recordList = new List<string>();
            ConnectInfoList.ForEach(connectInfo =>
            {
                recordList.Add(connectInfo.Address);
                connectInfo.ConnectUnitList.ForEach(unit => { recordList.Add(unit.Address); });
            });
            return recordList;
        }

        /// <summary>接続情報を表示する</summary>
        /// <param name="record">接続情報</param>
        private void ShowConnectInfoRecord(MonitorConnectInfo.ConnectInfoRecord record)
        {
            Items.Add(record.Unit).Checked = true;
        }
    }
}
