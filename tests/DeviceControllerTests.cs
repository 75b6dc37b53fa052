/*
 * Drives the device controller end to end: a frame is written to a temporary file, and that path
 * is passed to Connect as the port name, so the controller reads the frame as if a device had sent
 * it. Receive hooks both the parsed-measurement event and the raw-bytes event, waits until raw
 * bytes arrive, then disconnects and removes the file. The tests cover the frame layout of each
 * protocol, number parsing under a comma-decimal culture, a real-time frame that is rejected, and
 * a port that cannot be opened.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using AlteVik.AppDefines;
using DV_Works;
using Xunit;

namespace DVWorks.Tests
{
    public class DeviceControllerTests
    {
        /// <summary>
        /// Connects to a file of the frame and gives the measurements and the raw data that arrive
        /// </summary>
        static List<CMeasureInfo> Receive(ProtocolType emProtocolType, string strFrame, out byte[] arrRawData)
        {
            // The file path is handed to Connect as the port name, so the frame text is what the
            // controller reads.
            string strPort = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(strPort, strFrame, Encoding.ASCII);
            var arrMeasures = new List<CMeasureInfo>();
            var arrReceived = new List<byte>();
            // The raw-data handler sets this event; the wait below returns once any raw bytes have
            // arrived and fails the test after ten seconds.
            var evReceived = new ManualResetEventSlim();
            var clDevice = new CDeviceController();
            // The handlers are attached before Connect, so nothing that arrives right after
            // connecting is missed.
            clDevice.OnDataReceived += clMeasureInfo => arrMeasures.Add(clMeasureInfo);
            clDevice.OnRawDataReceived += arrData => { arrReceived.AddRange(arrData); evReceived.Set(); };
            try
            {
                Assert.True(clDevice.Connect(strPort, emProtocolType));
                Assert.True(evReceived.Wait(TimeSpan.FromSeconds(10)));
            }
            finally
            {
                // Disconnect and the delete run even when an assertion fails, so no open port or
                // temp file is left behind.
                clDevice.Disconnect();
                File.Delete(strPort);
            }
            arrRawData = arrReceived.ToArray();
            return arrMeasures;
        }

        static CMeasureInfo ReceiveOne(ProtocolType emProtocolType, string strFrame)
        {
            byte[] arrRawData;
            // Assert.Single fails unless exactly one measurement was parsed from the frame, and it
            // returns that measurement.
            return Assert.Single(Receive(emProtocolType, strFrame, out arrRawData));
        }

        [Fact]
        public void EachFrameFormatGivesItsMeasurement()
        {
            // The test expects the digits after S, 0012345, to read as 1234.5 (one implied decimal
            // place) and the number before C as the temperature 25.3.
            CMeasureInfo clInfo = ReceiveOne(ProtocolType.CL1_RealTime, "S0012345 25.3C\r\n");
            Assert.Equal(new[] { 1234.5, 25.3 }, new[] { clInfo.Viscosity, clInfo.Temperature });

            // The print formats are multi-line text of label, value and unit, and the test expects
            // each value to be taken from its own labelled line.
            clInfo = ReceiveOne(ProtocolType.CL1_PrintFormat, "\r\nV : 60.0rpm\r\nn : 1234.5cp\r\nTorque: 45.6%\r\nTemp: 25.3'C");
            Assert.Equal(new[] { 60.0, 1234.5, 45.6, 25.3 }, new[] { clInfo.Speed, clInfo.Viscosity, clInfo.Torque, clInfo.Temperature });

            // The fields have fixed widths, and the expected values read 0000123450 as 1234.5,
            // 12000 as 12.0 and 456 as 45.6.
            clInfo = ReceiveOne(ProtocolType.CL2_RealTime, "S0000123450  25.3 12000      456\r");
            Assert.Equal(new[] { 1234.5, 25.3, 12.0, 45.6 }, new[] { clInfo.Viscosity, clInfo.Temperature, clInfo.ShearRate, clInfo.ShearStress });

            // The labels are written exactly as the controller matches them, and the last value
            // follows a bare line feed instead of a CR LF pair.
            clInfo = ReceiveOne(ProtocolType.CL2_PrintFormat, "\r\nViscosity: 1234.5 cp\r\nTroque: 45.6 %\r\nSpindle: 63 #\r\nSpeed: 60.0 rpm\r\n" +
                "Temp: 25.3 'C\r\nShear rate: 12.00 s-1\r\nShear stress: 45.6 mpa\r\nSampling time: 00:01:30\r\nDensity: 1.050 g/cm3\r\n" +
                "Kinematnc viscosity:\n1175.7 mm2/s");
            // The array's element type is double, so the int literal 63 widens to 63.0 and Spindle
            // is compared as a double.
            Assert.Equal(new[] { 1234.5, 45.6, 63, 60.0, 25.3, 12.0, 45.6, 1.05, 1175.7 }, new[] { clInfo.Viscosity, clInfo.Torque, clInfo.Spindle,
                clInfo.Speed, clInfo.Temperature, clInfo.ShearRate, clInfo.ShearStress, clInfo.Density, clInfo.KinematicViscosity });
            Assert.Equal("00:01:30", clInfo.SamplingTime);

            clInfo = ReceiveOne(ProtocolType.CL3_RealTime, "\r\nTime:00:01:30 Temp.: 25.3'C Spindle: 63 Speed: 60.0rpm Torqe:45.6% " +
                "DV:  1234.5cP Den.: 1.050g/cm3 KV:  1175.7mm2/s");
            Assert.Equal(new[] { 25.3, 63, 60.0, 45.6, 1234.5, 1.05, 1175.7 }, new[] { clInfo.Temperature, clInfo.Spindle, clInfo.Speed,
                clInfo.Torque, clInfo.Viscosity, clInfo.Density, clInfo.KinematicViscosity });
            Assert.Equal("00:01:30", clInfo.SamplingTime);

            // Three line-feed-separated lines each carry two values, with the sampling time kept
            // as text rather than a number.
            clInfo = ReceiveOne(ProtocolType.CL_HA2_RealTime, "SP 63 60.0RPM\n00:01:30  25.3C\n45.6%  1234.5cP\n");
            Assert.Equal(new[] { 63, 60.0, 25.3, 45.6, 1234.5 }, new[] { clInfo.Spindle, clInfo.Speed, clInfo.Temperature, clInfo.Torque, clInfo.Viscosity });
            Assert.Equal("00:01:30", clInfo.SamplingTime);
        }

        [Fact]
        public void FramesAreReadAlikeWhereTheDecimalSeparatorIsAComma()
        {
            // The old default is saved so the finally block can restore it for tests that run
            // later in the same process.
            CultureInfo clCulture = CultureInfo.DefaultThreadCurrentCulture;
            try
            {
                // DefaultThreadCurrentCulture is set rather than CurrentCulture, so the culture
                // also applies to threads other than this one, where the frame may be parsed.
                CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");

                // Under de-DE the comma is the decimal separator, so expecting 25.3 here shows
                // that the parse does not follow the current culture.
                Assert.Equal(25.3, ReceiveOne(ProtocolType.CL1_RealTime, "S0012345 25.3C\r\n").Temperature);
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = clCulture;
            }
        }

        [Fact]
        public void RawDataArrivesButARealTimeFrameWithoutSGivesNoMeasurement()
        {
            byte[] arrRawData;

            // This frame differs from the valid one only in its first character, X instead of S:
            // the raw event still carries every byte, but no measurement is raised.
            Assert.Empty(Receive(ProtocolType.CL1_RealTime, "X0012345 25.3C\r\n", out arrRawData));
            Assert.Equal("X0012345 25.3C\r\n", Encoding.ASCII.GetString(arrRawData));
        }

        [Fact]
        public void ConnectFailsForAMissingPort()
        {
            // A path that cannot be opened makes Connect return false instead of throwing.
            Assert.False(new CDeviceController().Connect("/nonexistent/ttyS9", ProtocolType.CL1_RealTime));
        }
    }
}
