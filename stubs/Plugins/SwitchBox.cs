// Stand-in for the miyasuku USB switch box library: a box is connected only when the setting
// EYEMOT_SWITCHBOX is 1; it counts the output switch states it is given. Not the library's code.
using System;

namespace miyasuku
{
    public class SwitchBox
    {
        public static SwitchBox Instance { get; } = new SwitchBox();
        public bool IsOpened { get; private set; }
        public int OutputSwitchCount { get; private set; }

        public bool IsConnected() => Environment.GetEnvironmentVariable("EYEMOT_SWITCHBOX") == "1";

        public void Open()
        {
            if (!IsConnected()) throw new InvalidOperationException("No switch box is connected.");
            IsOpened = true;
            UnityEngine.Debug.Log("SwitchBox: opened");
        }

        public void SetOutputSwitchState(bool state)
        {
            if (!IsOpened) throw new InvalidOperationException("The switch box is not open.");
            OutputSwitchCount++;
        }

        public void Close()
        {
            if (IsOpened) UnityEngine.Debug.Log("SwitchBox: closed after " + OutputSwitchCount + " output switch states");
            IsOpened = false;
        }
    }
}
