/*
 * Declares SDK adapters that initialise by name and expose info, reporters that produce reports
 * through a callback with an optional button, and SDK status values.
 */
using System;

namespace SDKManagement
{
    public interface ISDKAdapter
    {
        void Init(string name);
        SDKInfo info { get; }
    }

    public interface ISDKReporter
    {
        Action<SDKReport> OnReportComplete { get; set; }
        void GenerateReport();
        bool hasButton { get; }
        void ButtonClick();
        string buttonLabel { get; }
    }

    public enum SDKStatus
    {
        NOT_INIT,
        CANCELED,
        WAITING,
        FAILED,
        TEST,
        INITED
    }
}
