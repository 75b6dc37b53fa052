/*
 * Reads a serial device's byte stream and turns it into measurement records. Connect opens the
 * port and fixes which of several text layouts is expected. The port's DataReceived handler then
 * appends each incoming byte to one shared buffer and, after every byte, calls the interpreter for
 * that layout. Each interpreter waits for more bytes, discards the buffer when the data cannot
 * start a frame, or, once a frame is complete, clears the buffer, parses the fields and raises
 * OnDataReceived with a CMeasureInfo. Every chunk read is also passed unchanged to
 * OnRawDataReceived, and the buffer is dropped once it grows past 1024 bytes.
 */
using AlteVik;
using AppDefines = AlteVik.AppDefines;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using System.IO.Ports;

namespace DV_Works
{
    /// <summary>
    /// Owns the port and the receive buffer. Callers subscribe to the events and then call Connect.
    /// Parsed records arrive on the port's event thread, not on the caller's thread, because
    /// SerialPort raises DataReceived on a secondary thread.
    /// </summary>
    class CDeviceController
    {
        /// <summary>
        /// Gets one record per complete frame. Fields that the active layout does not carry, or
        /// that were not found in the frame, stay as CMeasureInfo initializes them.
        /// </summary>
        public delegate void DataReceiveHandler( AppDefines.CMeasureInfo clMeasureInfo );
        /// <summary>
        /// Gets each chunk exactly as it was read from the port, whether or not it completed a
        /// frame.
        /// </summary>
        public delegate void RawDataReceiveHandler( byte[] arrData );

        public event DataReceiveHandler OnDataReceived;
        public event RawDataReceiveHandler OnRawDataReceived;

        /// <summary>
        /// The selected layout. The receive handler reads it for every byte, so Connect sets it
        /// before the port opens.
        /// </summary>
        AppDefines.ProtocolType m_emProtocolType;
        /// <summary>
        /// One port instance is reused across connections; only its name changes between them.
        /// </summary>
        SerialPort m_rsPort;
        /// <summary>
        /// Bytes of the frame being assembled. Interpreters index it from the start for
        /// fixed-position layouts or from the end for terminator checks, and they clear it when a
        /// frame completes or is rejected.
        /// </summary>
        List<byte> m_arrBuffer;

        /// <summary>
        /// The port is created closed, and nothing is read until Connect succeeds.
        /// </summary>
        public CDeviceController()
        {
            m_rsPort = new SerialPort();
            // Only the baud rate is set; data bits, parity and stop bits keep the SerialPort
            // defaults.
            m_rsPort.BaudRate = 9600;
            // Subscribed once here, so repeated calls to Connect do not add further handlers.
            m_rsPort.DataReceived += m_rsPort_DataReceived;

            m_arrBuffer = new List<byte>();
        }

        /// <summary>
        /// Returns true only if the port opened. Any exception, such as an unknown or busy port
        /// name, is swallowed and yields false.
        /// </summary>
        public bool Connect( string strPortName, AppDefines.ProtocolType emProtocolType )
        {
            bool bRetVal = false;
            try
            {
                // Leftover bytes from a previous session would otherwise be taken as the start of
                // the first frame.
                m_arrBuffer.Clear();

                // SerialPort refuses a new PortName while it is open, so any current connection is
                // closed first.
                Disconnect();
                // Set before Open, so the first DataReceived already uses the new layout.
                m_emProtocolType = emProtocolType;
                m_rsPort.PortName = strPortName;
                // If Open throws, the catch is reached before bRetVal is set, and the method
                // returns false.
                m_rsPort.Open();
                
                bRetVal = true;
            }
            catch ( Exception )
            { }

           return bRetVal;
        }

        /// <summary>
        /// Closes the port. The buffer keeps its contents until the next Connect clears it.
        /// </summary>
        public void Disconnect()
        {
            m_rsPort.Close();
        }

        /// <summary>
        /// Bytes are fed one at a time so that an interpreter acts on the exact byte where a frame
        /// ends. An interpreter may clear m_arrBuffer in the middle of a chunk, so the remaining
        /// bytes of that chunk start the next frame in the emptied list.
        /// </summary>
        void m_rsPort_DataReceived( object sender, SerialDataReceivedEventArgs e )
        {
            // Reads only the count available at this moment. Later bytes raise another
            // DataReceived and are handled in that call.
            var arrData = new byte[m_rsPort.BytesToRead];
            m_rsPort.Read( arrData, 0, arrData.Length );

            foreach( var data in arrData )
            {
                m_arrBuffer.Add( data );

                // Protocol values not listed here still accumulate bytes, bounded only by the
                // 1024-byte limit below.
                switch( m_emProtocolType )
                {
                    case AppDefines.ProtocolType.CL1_RealTime:
                        Interpret_CL1_RealTime();
                        break;
                    case AppDefines.ProtocolType.CL1_PrintFormat:
                        Interpret_CL1_PrintFormat();
                        break;
                    case AppDefines.ProtocolType.CL2_RealTime:
                        Interpret_CL2_RealTime();
                        break;
                    case AppDefines.ProtocolType.CL2_PrintFormat:
                        Interpret_CL2_PrintFormat();
                        break;
                    case AppDefines.ProtocolType.CL3_RealTime:
                        Interpret_CL3_RealTime();
                        break;
                    case AppDefines.ProtocolType.CL_L2_RealTime:
                    case AppDefines.ProtocolType.CL_R2_RealTime:
                    case AppDefines.ProtocolType.CL_HA2_RealTime:
                    case AppDefines.ProtocolType.CL_HB2_RealTime:
                        Interpret_HB2_RealTime();
                        break;
                }
            }

            // The whole chunk is reported after parsing, so any records completed within it have
            // already been raised.
            if( OnRawDataReceived != null )
            {
                OnRawDataReceived( arrData );
            }

            // Checked once per chunk, not per byte, so the buffer can pass 1024 by up to one chunk
            // before it is dropped. The fixed-length layouts clear at 16 or 33 bytes, so this
            // limit mainly bounds the terminator-based layouts while their end marker has not yet
            // arrived.
            if( m_arrBuffer.Count > 1024 )
            {
                m_arrBuffer.Clear();
            }
        }

        /// <summary>
        /// Real-time mode
        /// </summary>
        void Interpret_CL1_RealTime()
        {
            // Fixed 16-byte frame that starts with 'S'. Bytes 1–7 hold viscosity as text in
            // tenths, byte 8 must be a space, and bytes 9–12 hold temperature. The checks below
            // run once for each appended byte.
            try
            {
                // This runs after each byte, so a first byte that is not 'S' is discarded at once
                // and the buffer resynchronizes on the next 'S'. The buffer is never empty here,
                // because a byte was just added.
                if( m_arrBuffer[0] != 0x53 ) // 'S'
                {
                    m_arrBuffer.Clear();
                    return;
                }

                // Exactly 16 rather than at least 16: the frame is taken as soon as its last byte
                // arrives, so the count never passes 16 in this mode.
                if( m_arrBuffer.Count == 16 )
                {
                    var arrBuffer = m_arrBuffer.ToArray();
                    // Cleared before validation, so a frame that fails the space check or a parse
                    // is dropped whole, and the next byte starts a new frame.
                    m_arrBuffer.Clear();

                    if( arrBuffer[8] == 0x20 ) // ' '
                    {
                        var clMeasureInfo = new AppDefines.CMeasureInfo();
                        clMeasureInfo.RecvTime = DateTime.Now;
                        // Example: bytes 1–7 reading "0012345" parse as 12345, which is stored as
                        // 1234.5.
                        var strData = Encoding.ASCII.GetString( arrBuffer, 1, 7 );
                        var dbData = 0.0;
                        // A parse failure returns without raising the event. The frame has already
                        // been removed from the buffer.
                        if( !double.TryParse( strData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                        {
                            return;
                        }

                        clMeasureInfo.Viscosity = dbData / 10.0;

                        // Bytes 13–15 are not read.
                        strData = Encoding.ASCII.GetString( arrBuffer, 9, 4 );
                        if( !double.TryParse( strData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                        {
                            return;
                        }

                        clMeasureInfo.Temperature = dbData;

                        if( OnDataReceived != null )
                        {
                            OnDataReceived( clMeasureInfo );
                        }
                    }
                }
            }
            catch ( Exception )
            { }
        }

        /// <summary>
        /// Print format
        /// </summary>
        void Interpret_CL1_PrintFormat()
        {
            // Print layout. Text accumulates until its last two bytes match the terminator pair.
            // Then the whole buffer is decoded and searched for label/unit pairs. A field whose
            // label or unit is missing is left unset, but a value that fails to parse drops the
            // entire record.
            try
            {
                if( m_arrBuffer.Count >= 2 )
                {
                    if( m_arrBuffer[m_arrBuffer.Count - 2] == 0x27 &&
                        m_arrBuffer[m_arrBuffer.Count - 1] == 0x43 )
                    {
                        // Encoding.ASCII turns any byte above 0x7F into '?', so only the ASCII
                        // parts of the printout can match the labels.
                        var strData = Encoding.ASCII.GetString( m_arrBuffer.ToArray() );
                        // Cleared before parsing, so any early return below loses this record.
                        m_arrBuffer.Clear();

                        var clMeasureInfo = new AppDefines.CMeasureInfo();
                        clMeasureInfo.RecvTime = DateTime.Now;

                        var strBeforeLabel = "V : ";
                        var strAfterLabel = "rpm";

                        // Both searches run over the whole text, so the value runs from the end of
                        // the label to the first occurrence of the unit anywhere in the printout.
                        // Example: with "V : 60 rpm" starting at position 10, the value starts at
                        // 14, "rpm" is at 17, Substring(14, 3) gives "60 ", and Trim leaves "60".
                        var nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        var nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        string strSearchedData;
                        double dbData;

                        // A result of -1 means not found. Requiring a value above zero also
                        // ignores a label or unit that sits at the very first character of the
                        // text.
                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.Speed = dbData;
                        }

                        // The same label-to-unit extraction repeats for each field. The label and
                        // unit variables are reused, so each block sets both before it searches.
                        strBeforeLabel = "n : ";
                        strAfterLabel = "cp";

                        nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.Viscosity = dbData;
                        }

                        strBeforeLabel = "Torque: ";
                        strAfterLabel = "%";

                        nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.Torque = dbData;
                        }

                        // The unit here is an apostrophe followed by 'C'.
                        strBeforeLabel = "Temp: ";
                        strAfterLabel = "\'C";

                        nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.Temperature = dbData;
                        }

                        // Raised even if no label was found, as long as the terminator matched and
                        // no value that was found failed to parse.
                        if( OnDataReceived != null )
                        {
                            OnDataReceived( clMeasureInfo );
                        }
                    }
                }
            }
            catch ( Exception )
            { }
        }

        /// <summary>
        /// Real-time mode
        /// </summary>
        void Interpret_CL2_RealTime()
        {
            // Fixed 33-byte frame that starts with 'S'. It has four right-aligned text fields at
            // fixed offsets, each scaled by its own divisor. Unlike the 16-byte layout there is no
            // separator check. Bytes 11, 23–25 and 32 are not read.
            try
            {
                if( m_arrBuffer[0] != 0x53 ) // 'S'
                {
                    m_arrBuffer.Clear();
                    return;
                }

                // The same exact-count rule as the 16-byte layout: the frame is taken as soon as
                // its 33rd byte arrives.
                if( m_arrBuffer.Count == 33 )
                {
                    var arrBuffer = m_arrBuffer.ToArray();
                    m_arrBuffer.Clear();

                    var clMeasureInfo = new AppDefines.CMeasureInfo();
                    clMeasureInfo.RecvTime = DateTime.Now;
                    var strData = Encoding.ASCII.GetString( arrBuffer, 1, 10 );
                    var dbData = 0.0;
                    if( !double.TryParse( strData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                    {
                        return;
                    }

                    // Sent in hundredths. Example: "    123456" in bytes 1–10 parses as 123456 and
                    // is stored as 1234.56.
                    clMeasureInfo.Viscosity = dbData / 100.0;

                    strData = Encoding.ASCII.GetString( arrBuffer, 12, 5 ).Trim();
                    if( !double.TryParse( strData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                    {
                        return;
                    }

                    clMeasureInfo.Temperature = dbData;

                    strData = Encoding.ASCII.GetString( arrBuffer, 17, 6 ).Trim();
                    if( !double.TryParse( strData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                    {
                        return;
                    }

                    // Sent in thousandths: 2500 is stored as 2.5.
                    clMeasureInfo.ShearRate = dbData / 1000.0;

                    strData = Encoding.ASCII.GetString( arrBuffer, 26, 6 ).Trim();
                    if( !double.TryParse( strData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                    {
                        return;
                    }

                    // Sent in tenths: 155 is stored as 15.5.
                    clMeasureInfo.ShearStress = dbData / 10.0;

                    if( OnDataReceived != null )
                    {
                        OnDataReceived( clMeasureInfo );
                    }
                }
            }
            catch ( Exception )
            { }
        }

        /// <summary>
        /// Print format
        /// </summary>
        void Interpret_CL2_PrintFormat()
        {
            // Same label/unit scheme as the other print layout, with a different terminator pair
            // and more fields. Labels and units must match the printout exactly as written here,
            // including their spelling and the leading spaces in the units.
            try
            {
                if( m_arrBuffer.Count >= 2 )
                {
                    if( m_arrBuffer[m_arrBuffer.Count - 2] == 0x2F &&
                        m_arrBuffer[m_arrBuffer.Count - 1] == 0x73 )
                    {
                        var strData = Encoding.ASCII.GetString( m_arrBuffer.ToArray() );
                        m_arrBuffer.Clear();

                        var clMeasureInfo = new AppDefines.CMeasureInfo();
                        clMeasureInfo.RecvTime = DateTime.Now;

                        var strBeforeLabel = "Viscosity: ";
                        var strAfterLabel = " cp";

                        var nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        var nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        string strSearchedData;
                        double dbData;

                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.Viscosity = dbData;
                        }

                        strBeforeLabel = "Troque: ";
                        strAfterLabel = " %";

                        nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.Torque = dbData;
                        }

                        // The spindle value is parsed as a number, so a non-numeric text between
                        // the label and " #" drops the whole record.
                        strBeforeLabel = "Spindle: ";
                        strAfterLabel = " #";

                        nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.Spindle = dbData;
                        }

                        strBeforeLabel = "Speed: ";
                        strAfterLabel = " rpm";

                        nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.Speed = dbData;
                        }

                        strBeforeLabel = "Temp: ";
                        strAfterLabel = "\'C";

                        nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.Temperature = dbData;
                        }

                        strBeforeLabel = "Shear rate: ";
                        strAfterLabel = " s-1";

                        nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.ShearRate = dbData;
                        }

                        strBeforeLabel = "Shear stress: ";
                        strAfterLabel = " mpa";

                        nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.ShearStress = dbData;
                        }

                        // Sampling time has no unit. The 8 characters after the label are kept as
                        // text without parsing. If fewer than 8 characters remain, Substring
                        // throws and the catch drops the record.
                        strBeforeLabel = "Sampling time: ";
                        nFirstLabelPos = strData.IndexOf( strBeforeLabel );

                        if( nFirstLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, 8 ).Trim();

                            clMeasureInfo.SamplingTime = strSearchedData;
                        }

                        strBeforeLabel = "Density: ";
                        strAfterLabel = " g/cm3";

                        nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.Density = dbData;
                        }

                        // This label ends with a newline, so the value is taken from the following
                        // line, and the match depends on the exact line break in the printout.
                        strBeforeLabel = "Kinematnc viscosity:\n";
                        strAfterLabel = "mm2/s";

                        nFirstLabelPos = strData.IndexOf( strBeforeLabel );
                        nSecondLabelPos = strData.IndexOf( strAfterLabel );

                        if( nFirstLabelPos > 0 && nSecondLabelPos > 0 )
                        {
                            nFirstLabelPos += strBeforeLabel.Length;
                            strSearchedData = strData.Substring( nFirstLabelPos, nSecondLabelPos - nFirstLabelPos ).Trim();
                            if( !double.TryParse( strSearchedData, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbData ) )
                            {
                                return;
                            }

                            clMeasureInfo.KinematicViscosity = dbData;
                        }

                        if( OnDataReceived != null )
                        {
                            OnDataReceived( clMeasureInfo );
                        }
                    }
                }
            }
            catch ( Exception )
            { }
        }

        /// <summary>
        /// Ends on the same two-byte terminator as the second print layout. Here, though, each
        /// value is a fixed number of characters after its label instead of ending at a unit: Time
        /// 8, Temp. 5, Spindle 3, Speed 5, Torqe 4, DV 8, Den. 6, KV 8. Absent labels leave their
        /// fields unset, while a short tail or an unparsable value drops the record.
        /// </summary>
        void Interpret_CL3_RealTime()
        {
            try
            {
                if( m_arrBuffer.Count >= 2 )
                {
                    if( m_arrBuffer[m_arrBuffer.Count - 2] == 0x2F &&
                        m_arrBuffer[m_arrBuffer.Count - 1] == 0x73 )
                    {
                        var strData = Encoding.ASCII.GetString( m_arrBuffer.ToArray() );
                        m_arrBuffer.Clear();

                        var clMeasureInfo = new AppDefines.CMeasureInfo();
                        clMeasureInfo.RecvTime = DateTime.Now;

                        var strBeforeLabel = "Time:";

                        var nLabelPos = strData.IndexOf( strBeforeLabel );

                        string strValue;
                        double dbValue;

                        if( nLabelPos > 0 )
                        {
                            nLabelPos += strBeforeLabel.Length;
                            // Kept as text and not parsed.
                            strValue = strData.Substring( nLabelPos, 8 ).Trim();
                            clMeasureInfo.SamplingTime = strValue;
                        }

                        strBeforeLabel = "Temp.:";
                        nLabelPos = strData.IndexOf( strBeforeLabel );

                        if( nLabelPos > 0 )
                        {
                            nLabelPos += strBeforeLabel.Length;
                            // Example: in "Temp.: 25.3" the 5 characters after the label are "
                            // 25.3", which Trim reduces to "25.3".
                            strValue = strData.Substring( nLabelPos, 5 ).Trim();
                            if( !double.TryParse( strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbValue ) )
                            {
                                return;
                            }

                            clMeasureInfo.Temperature = dbValue;
                        }

                        strBeforeLabel = "Spindle:";
                        nLabelPos = strData.IndexOf( strBeforeLabel );

                        if( nLabelPos > 0 )
                        {
                            nLabelPos += strBeforeLabel.Length;
                            strValue = strData.Substring( nLabelPos, 3 ).Trim();
                            if( !double.TryParse( strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbValue ) )
                            {
                                return;
                            }

                            clMeasureInfo.Spindle = dbValue;
                        }

                        strBeforeLabel = "Speed:";
                        nLabelPos = strData.IndexOf( strBeforeLabel );

                        if( nLabelPos > 0 )
                        {
                            nLabelPos += strBeforeLabel.Length;
                            strValue = strData.Substring( nLabelPos, 5 ).Trim();
                            if( !double.TryParse( strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbValue ) )
                            {
                                return;
                            }

                            clMeasureInfo.Speed = dbValue;
                        }

                        strBeforeLabel = "Torqe:";
                        nLabelPos = strData.IndexOf( strBeforeLabel );

                        if( nLabelPos > 0 )
                        {
                            nLabelPos += strBeforeLabel.Length;
                            strValue = strData.Substring( nLabelPos, 4 ).Trim();
                            if( !double.TryParse( strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbValue ) )
                            {
                                return;
                            }

                            clMeasureInfo.Torque = dbValue;
                        }

                        strBeforeLabel = "DV:";
                        nLabelPos = strData.IndexOf( strBeforeLabel );

                        if( nLabelPos > 0 )
                        {
                            nLabelPos += strBeforeLabel.Length;
                            strValue = strData.Substring( nLabelPos, 8 ).Trim();
                            if( !double.TryParse( strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbValue ) )
                            {
                                return;
                            }

                            clMeasureInfo.Viscosity = dbValue;
                        }

                        strBeforeLabel = "Den.:";
                        nLabelPos = strData.IndexOf( strBeforeLabel );

                        if( nLabelPos > 0 )
                        {
                            nLabelPos += strBeforeLabel.Length;
                            strValue = strData.Substring( nLabelPos, 6 ).Trim();
                            if( !double.TryParse( strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbValue ) )
                            {
                                return;
                            }

                            clMeasureInfo.Density = dbValue;
                        }

                        strBeforeLabel = "KV:";
                        nLabelPos = strData.IndexOf( strBeforeLabel );

                        if( nLabelPos > 0 )
                        {
                            nLabelPos += strBeforeLabel.Length;
                            strValue = strData.Substring( nLabelPos, 8 ).Trim();
                            if( !double.TryParse( strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbValue ) )
                            {
                                return;
                            }

                            clMeasureInfo.KinematicViscosity = dbValue;
                        }

                        // Raised once all labels have been tried without a failed parse.
                        if( OnDataReceived != null )
                        {
                            OnDataReceived( clMeasureInfo );
                        }
                    }
                }
            }
            catch ( Exception )
            { }
        }

        /// <summary>
        /// Shared by four protocol values. It waits for a three-byte terminator, then splits the
        /// text into lines and identifies each line by its shape rather than by labels. One line
        /// may pass more than one test, and lines matching no test are ignored.
        /// </summary>
        void Interpret_HB2_RealTime()
        {
            try
            {
                if( m_arrBuffer.Count >= 3 )
                {
                    if( m_arrBuffer[m_arrBuffer.Count - 3] == 0x63 &&
                        m_arrBuffer[m_arrBuffer.Count - 2] == 0x50 &&
                        m_arrBuffer[m_arrBuffer.Count - 1] == 0x0A )
                    {
                        // As in the other layouts, the buffer is emptied before parsing, so a
                        // failure below loses the record.
                        var strData = Encoding.ASCII.GetString( m_arrBuffer.ToArray() );
                        m_arrBuffer.Clear();

                        var clMeasureInfo = new AppDefines.CMeasureInfo();
                        clMeasureInfo.RecvTime = DateTime.Now;

                        string strValue;
                        double dbValue;

                        // Splitting on '\n' leaves empty pieces for consecutive or trailing
                        // breaks; the check below skips them.
                        var arrSearchedData = strData.Split( new char[] { '\n' } );

                        foreach( var strSearchedData in arrSearchedData )
                        {
                            if( !string.IsNullOrEmpty( strSearchedData ) )
                            {
                                // A line ending in 'C' holds the time in characters 0–7, kept as
                                // text, and the temperature in characters 9–13.
                                if( strSearchedData[strSearchedData.Length - 1] == 'C' )
                                {
                                    // Sampling time
                                    clMeasureInfo.SamplingTime = strSearchedData.Substring( 0, 8 );

                                    // Temperature
                                    strValue = strSearchedData.Substring( 9, 5 );
                                    if( !double.TryParse( strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbValue ) )
                                    {
                                        return;
                                    }

                                    clMeasureInfo.Temperature = dbValue;
                                }

                                // A line starting with "SP" holds the spindle in characters 3–4
                                // and the speed in characters 6–9.
                                if( strSearchedData[0] == 'S' && strSearchedData[1] == 'P' )
                                {
                                    // Spindle
                                    strValue = strSearchedData.Substring( 3, 2 );
                                    if( !double.TryParse( strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbValue ) )
                                    {
                                        return;
                                    }

                                    clMeasureInfo.Spindle = dbValue;

                                    // Speed
                                    strValue = strSearchedData.Substring( 6, 4 );
                                    if( !double.TryParse( strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbValue ) )
                                    {
                                        return;
                                    }

                                    clMeasureInfo.Speed = dbValue;
                                }

                                // A line ending in "cP" holds the torque in characters 0–3 and the
                                // viscosity in characters 6–12.
                                if( strSearchedData[strSearchedData.Length - 2] == 'c' && strSearchedData[strSearchedData.Length - 1] == 'P' )
                                {
                                    // Torque
                                    strValue = strSearchedData.Substring( 0, 4 );
                                    if( !double.TryParse( strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbValue ) )
                                    {
                                        return;
                                    }

                                    clMeasureInfo.Torque = dbValue;

                                    // Viscosity
                                    strValue = strSearchedData.Substring( 6, 7 );
                                    if( !double.TryParse( strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbValue ) )
                                    {
                                        return;
                                    }

                                    clMeasureInfo.Viscosity = dbValue;
                                }
                            }
                        }

                        // Raised after every line has been examined. Any failed parse returns
                        // earlier, and that record is lost because the buffer was already cleared.
                        if( OnDataReceived != null )
                        {
                            OnDataReceived( clMeasureInfo );
                        }
                    }
                }
            }
            catch ( Exception )
            { }
        }
    }
}
