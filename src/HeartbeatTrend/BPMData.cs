/*
 * Defines a plain mutable record whose constructor copies both arguments into public fields.
 */
namespace HeartbeatTrend
{
    // 心拍の1読み取り（経過秒と BPM）
    public class BPMData
    {
        public float BPM;
        public float time;

        public BPMData(float bpm, float time)
        {
            BPM = bpm;
            this.time = time;
        }
    }
}
