/*
 * Shared analytics types: the statuses an event record can end in, log verbosity, menu screens
 * numbered from 1 and user gender. They also include the interfaces an analytics backend
 * implements to report readiness, start up, send single key-value events or batches, and describe
 * itself with SDK info.
 */
using System.Collections.Generic;

namespace AnalyticsPack
{
    public enum EventRecordStatus
    {
        Failed,
        Recorded,
        UniqueCountExceeded,
        ParamsCountExceeded,
        LogCountExceeded,
        LoggingDelayed
    }

    public interface IAnalytics
    {
        bool IsInited();
        void Init();
        void InvokeEvent(string name, string key, string val);
        void InvokeEvents(Ev e);
        SDKManagement.SDKInfo GetInfo();
    }

    public interface IExtEvent
    {
        Dictionary<string, string> GetAllParams();
    }

    public enum LogLevel
    {
        None,
        CriticalOnly,
        Debug,
        All
    }

    public enum Menu
    {
        MainMenu = 1,
        PauseWindow,
        WinWindow,
        LoseWindow,
        ShopWindow,
        GameWindow,
        NoMoneyWindow,
        SettingsWindow,
        Levels
    }

    public enum UserGender
    {
        None,
        Male,
        Female
    }
}
