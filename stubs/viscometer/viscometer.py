#!/usr/bin/env python3
"""Stand-in for the viscometer: writes measurement frames, in the format that CDeviceController
reads for the given protocol (an AppDefines.ProtocolType name), to a path (a FIFO, a
pseudo-terminal or a file), the given number of times, a second apart."""
import argparse
import time


def frame(protocol, a):
    if protocol == "CL1_RealTime":
        return "S%07d %4.1fC\r\n" % (round(a.viscosity * 10), a.temperature)
    if protocol == "CL1_PrintFormat":
        return "\r\nV : %.1frpm\r\nn : %.1fcp\r\nTorque: %.1f%%\r\nTemp: %.1f'C" % (a.speed, a.viscosity, a.torque, a.temperature)
    if protocol == "CL2_RealTime":
        return "S%010d %5.1f%6d   %6d\r" % (round(a.viscosity * 100), a.temperature, round(a.shear_rate * 1000), round(a.shear_stress * 10))
    if protocol == "CL2_PrintFormat":
        return ("\r\nViscosity: %.1f cp\r\nTroque: %.1f %%\r\nSpindle: %d #\r\nSpeed: %.1f rpm\r\nTemp: %.1f 'C\r\n"
                "Shear rate: %.2f s-1\r\nShear stress: %.1f mpa\r\nSampling time: %s\r\nDensity: %.3f g/cm3\r\n"
                "Kinematnc viscosity:\n%.1f mm2/s") % (a.viscosity, a.torque, a.spindle, a.speed, a.temperature, a.shear_rate,
                                                      a.shear_stress, a.sampling_time, a.density, a.kinematic_viscosity)
    if protocol == "CL3_RealTime":
        return "\r\nTime:%s Temp.:%5.1f'C Spindle:%3d Speed:%5.1frpm Torqe:%4.1f%% DV:%8.1fcP Den.:%6.3fg/cm3 KV:%8.1fmm2/s" % (
            a.sampling_time, a.temperature, a.spindle, a.speed, a.torque, a.viscosity, a.density, a.kinematic_viscosity)
    # CL_L2_RealTime, CL_R2_RealTime, CL_HA2_RealTime and CL_HB2_RealTime share one format
    return "SP %02d %4.1fRPM\n%s %5.1fC\n%4.1f%% %7.1fcP\n" % (a.spindle, a.speed, a.sampling_time, a.temperature, a.torque, a.viscosity)


parser = argparse.ArgumentParser(description=__doc__)
parser.add_argument("path")
parser.add_argument("protocol", choices=["CL1_RealTime", "CL1_PrintFormat", "CL2_RealTime", "CL2_PrintFormat", "CL3_RealTime",
                                         "CL_L2_RealTime", "CL_R2_RealTime", "CL_HA2_RealTime", "CL_HB2_RealTime"])
parser.add_argument("--count", type=int, default=10)
for name, default in [("viscosity", 1234.5), ("temperature", 25.3), ("torque", 45.6), ("spindle", 63), ("speed", 60.0),
                      ("shear-rate", 12.0), ("shear-stress", 45.6), ("density", 1.05), ("kinematic-viscosity", 1175.7)]:
    parser.add_argument("--" + name, type=type(default), default=default)
parser.add_argument("--sampling-time", default="00:01:30")
args = parser.parse_args()

with open(args.path, "w", newline="") as port:
    for n in range(args.count):
        if n:
            time.sleep(1)
        port.write(frame(args.protocol, args))
        port.flush()
