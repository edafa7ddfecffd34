using System;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model
{
    // The truck's devices during the run: each lift of the arm-lift sensor is registered with the
    // back office for the job in progress.
    public partial class Session
    {
        /// <summary>
        /// The configured arm-lift sensor is listened to while the run goes.
        /// </summary>
        private void UpdateArmLiftSensor()
        {
            var sensor = Device.ArmLiftSensor;
            if (sensor == null)
                return;
            sensor.Lift -= HandleArmLift;
            if (m_isRunStarted)
                sensor.Lift += HandleArmLift;
        }

        /// <summary>
        /// The sensor tells of a lift on its own thread; the jobs are read on the main thread.
        /// </summary>
        private void HandleArmLift(object sender, EventArgs e)
        {
            ThreadMarshaller.InvokeOnMainThread(() => (m_sessionDal as IArmLiftSessionDal)?.RegisterLift(JobInProgress));
        }
    }
}
