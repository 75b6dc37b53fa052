/*
 * Plain data holder for one measurement record: receive time as a DateTime, sampling time as a
 * string and every other quantity as a double; it has no behaviour.
 */
using System;

namespace AlteVik.AppDefines
{
    public class CMeasureInfo
    {
        public DateTime RecvTime { get; set; }
        public double Viscosity { get; set; }
        public double Temperature { get; set; }
        public double Torque { get; set; }
        public double Spindle { get; set; }
        public double Speed { get; set; }
        public double ShearRate { get; set; }
        public double ShearStress { get; set; }
        public string SamplingTime { get; set; }
        public double Density { get; set; }
        public double KinematicViscosity { get; set; }
    }
}
