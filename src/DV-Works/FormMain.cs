/*
 * Connects to a measuring device on a serial port and shows, lists and stores each measurement it
 * sends. The protocol comes from the chosen model and mode, looked up in m_dicProtocols.
 * FormMain_Load opens the database and fills m_dtMeasure, which is bound to the grid. The device
 * handlers then append rows to that table on the window's thread and write it back. The window
 * also echoes the raw bytes, exports the grid to CSV or Excel, and reloads its captions when the
 * language changes.
 */
using AlteVik;
using AlteVik.AppDefines;
using DV_Works.Properties;
using JallaLor;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DV_Works
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// The protocols of each model: real-time first, then print format
        /// </summary>
        static readonly Dictionary<string, ProtocolType[]> m_dicProtocols = new Dictionary<string, ProtocolType[]>
        {
            { AppDefines.ModelName.CL1, new[] { ProtocolType.CL1_RealTime, ProtocolType.CL1_PrintFormat } },
            { AppDefines.ModelName.CL2, new[] { ProtocolType.CL2_RealTime, ProtocolType.CL2_PrintFormat } },
            { AppDefines.ModelName.CL3, new[] { ProtocolType.CL3_RealTime } },
            { AppDefines.ModelName.CL_L2, new[] { ProtocolType.CL_L2_RealTime } },
            { AppDefines.ModelName.CL_R2, new[] { ProtocolType.CL_R2_RealTime } },
            { AppDefines.ModelName.CL_HA2, new[] { ProtocolType.CL_HA2_RealTime } },
            { AppDefines.ModelName.CL_HB2, new[] { ProtocolType.CL_HB2_RealTime } },
        };

        CDeviceController m_clDevice = new CDeviceController();
        CDBManager m_clDBManager = new CDBManager();
        /// <summary>
        /// Null until FormMain_Load reads the measure table. It is the grid's data source, and
        /// every new measurement is added to it.
        /// </summary>
        DataTable m_dtMeasure;

        public FormMain()
        {
            InitializeComponent();

            cbModel.Items.AddRange( m_dicProtocols.Keys.ToArray() );
            cbMode.Items.AddRange( Enum.GetNames( typeof( CommMode ) ) );
            cbPort.Items.AddRange( SerialPort.GetPortNames() );
            // Setting the index raises cbModel_SelectedIndexChanged, which calls SetConnected and
            // reads m_dicProtocols[cbModel.Text], so the lists must be filled first.
            cbModel.SelectedIndex = 0;
            // The mode's position in this list later indexes a model's protocol array, so RealTime
            // picks the array's first entry.
            cbMode.SelectedIndex = (int)CommMode.RealTime;

            foreach( AppCountryCodeName emLanguage in Enum.GetValues( typeof( AppCountryCodeName ) ) )
            {
                // Each foreach iteration has its own emLanguage, so every menu item passes its own
                // language to ChangeLanguage.
                cmsLanguage.Items.Add( emLanguage.ToString(), null, ( sender, e ) => ChangeLanguage( emLanguage ) );
            }

            dgvList.DoubleBuffered( true );
            // These events are raised off the window's thread, so both handlers marshal their work
            // through BeginInvoke.
            m_clDevice.OnDataReceived += m_clDevice_OnDataReceived;
            m_clDevice.OnRawDataReceived += m_clDevice_OnRawDataReceived;
        }

        void FormMain_Load( object sender, EventArgs e )
        {
            var strDBFile = Path.Combine( Application.StartupPath, "DV-Works.mdb" );
            // The table is queried only if the database opened. If either step fails, the window
            // closes before the grid is bound.
            if( !m_clDBManager.OpenDB( string.Format( "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", strDBFile ) ) ||
                !m_clDBManager.SelectCmdByQuery( string.Format( "Select * from [{0}]", CTable.NAME_MEASURE ), out m_dtMeasure ) )
            {
                Close();
                return;
            }

            dgvList.DataSource = m_dtMeasure;
            // Looks the column up by name, so the database table must contain a column named after
            // me_Time.
            dgvList.Columns[CColumn.tblMeasure.me_Time.ToString()].DefaultCellStyle.Format = AppFormat.ShortDateTime;
            LoadCaption();
        }

        void FormMain_FormClosing( object sender, FormClosingEventArgs e )
        {
            // Runs whether or not a connection was made, then closes the database.
            m_clDevice.Disconnect();
            m_clDBManager.CloseDB();
        }

        void LoadCaption()
        {
            AppFunctions.LoadCaption( Name, Controls );
            // Redraws the grid so that any caption changes from the line above appear at once.
            dgvList.Invalidate();
            Text = string.Format( "{0} ({1})", AppFunctions.GetCaption( Name, "Title", "DV-Works" ),
                AppFunctions.RetrieveLinkerTimestamp().ToString( AppFormat.ShortDateTime ) );
        }

        void ChangeLanguage( AppCountryCodeName emLanguage )
        {
            // The setting is saved before the captions reload, so the chosen language persists.
            AppInformation.Default.Language = emLanguage;
            AppConfiguration.SaveAppConfiguration();
            LoadCaption();
        }

        void cbModel_SelectedIndexChanged( object sender, EventArgs e )
        {
            var strModel = cbModel.Text;
            // The model combo is disabled while connected, so this runs only while disconnected.
            // It resets the controls for the new model's protocol count. CL1, CL2 and CL3 get
            // their own pictures, and every other model gets the CL_HB2 picture.
            SetConnected( false );
            picModel.Image = strModel == AppDefines.ModelName.CL1 ? Resources.CL1 :
                             strModel == AppDefines.ModelName.CL2 ? Resources.CL2 :
                             strModel == AppDefines.ModelName.CL3 ? Resources.CL3 : Resources.CL_HB2;
        }

        void btnConnect_Click( object sender, EventArgs e )
        {
            var arrProtocols = m_dicProtocols[cbModel.Text];
            // Clamps the mode index to the model's protocols. For CL3, with one protocol, mode
            // index 1 gives Min(1, 0) = 0, which is CL3_RealTime. For CL1, index 1 gives
            // CL1_PrintFormat.
            var emProtocolType = arrProtocols[Math.Min( cbMode.SelectedIndex, arrProtocols.Length - 1 )];

            // cbPort is an editable drop-down, so a typed port name is used as is.
            if( !m_clDevice.Connect( cbPort.Text, emProtocolType ) )
            {
                MessageBox.Show( AppFunctions.GetCaption( "MESSAGE", "PORT_OPEN_FAIL", "The port can't be opened." ),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error );
                return;
            }

            SetConnected( true );
        }

        void btnDisconnect_Click( object sender, EventArgs e )
        {
            m_clDevice.Disconnect();
            SetConnected( false );
        }

        void SetConnected( bool blConnected )
        {
            cbModel.Enabled = cbPort.Enabled = btnConnect.Enabled = !blConnected;
            // Mode is selectable only while disconnected and only for models with both a real-time
            // and a print-format protocol.
            cbMode.Enabled = !blConnected && m_dicProtocols[cbModel.Text].Length > 1;
            btnDisconnect.Enabled = blConnected;
        }

        /// <summary>
        /// A measurement arrives on the port's thread: shown, listed and stored on the window's thread
        /// </summary>
        void m_clDevice_OnDataReceived( CMeasureInfo clMeasureInfo )
        {
            // Queues the work without blocking the device's thread, so the labels, the table and
            // the grid are touched only on the window's thread.
            BeginInvoke( new Action( () =>
            {
                lblViscosity.Text = clMeasureInfo.Viscosity.ToString();
                lblTemperature.Text = clMeasureInfo.Temperature.ToString();

                var drMeasure = m_dtMeasure.NewRow();
                drMeasure[CColumn.tblMeasure.me_Time.ToString()] = clMeasureInfo.RecvTime;
                drMeasure[CColumn.tblMeasure.me_Viscosity.ToString()] = clMeasureInfo.Viscosity;
                drMeasure[CColumn.tblMeasure.me_Temperature.ToString()] = clMeasureInfo.Temperature;
                drMeasure[CColumn.tblMeasure.me_Torque.ToString()] = clMeasureInfo.Torque;
                drMeasure[CColumn.tblMeasure.me_Spindle.ToString()] = clMeasureInfo.Spindle;
                drMeasure[CColumn.tblMeasure.me_Speed.ToString()] = clMeasureInfo.Speed;
                drMeasure[CColumn.tblMeasure.me_ShearRate.ToString()] = clMeasureInfo.ShearRate;
                drMeasure[CColumn.tblMeasure.me_ShearStress.ToString()] = clMeasureInfo.ShearStress;
                // A null SamplingTime is stored as DBNull.Value, which a DataRow uses for a
                // missing field.
                drMeasure[CColumn.tblMeasure.me_SamplingTime.ToString()] = (object)clMeasureInfo.SamplingTime ?? DBNull.Value;
                drMeasure[CColumn.tblMeasure.me_Density.ToString()] = clMeasureInfo.Density;
                drMeasure[CColumn.tblMeasure.me_KinematicViscosity.ToString()] = clMeasureInfo.KinematicViscosity;
                m_dtMeasure.Rows.Add( drMeasure );

                // The whole table, including the new row, is handed over after every measurement.
                m_clDBManager.ExcuteCmd( CTable.NAME_MEASURE, m_dtMeasure );
                // A row was just added, so RowCount - 1 is at least 0, and this scrolls the newest
                // row into view.
                dgvList.FirstDisplayedScrollingRowIndex = dgvList.RowCount - 1;
            } ) );
        }

        void m_clDevice_OnRawDataReceived( byte[] arrData )
        {
            // Each chunk is decoded as ASCII and appended as it arrives, so a line may be split
            // across several chunks.
            BeginInvoke( new Action( () => txtRaw.AppendText( Encoding.ASCII.GetString( arrData ) ) ) );
        }

        void btnExportCSV_Click( object sender, EventArgs e )
        {
            // The single save dialog is shared by both exports, so its filter is set before each
            // use.
            sfdExport.Filter = "CSV (*.csv)|*.csv";
            if( sfdExport.ShowDialog( this ) == DialogResult.OK )
            {
                AppFunctions.ExportCSVFile( dgvList, sfdExport.FileName );
            }
        }

        void btnExportExcel_Click( object sender, EventArgs e )
        {
            sfdExport.Filter = "Excel (*.xlsx)|*.xlsx";
            if( sfdExport.ShowDialog( this ) == DialogResult.OK )
            {
                AppFunctions.ExportExcelFile( dgvList, sfdExport.FileName );
            }
        }

        void btnSettings_Click( object sender, EventArgs e )
        {
            // The y offset equals the button's height, so the language menu opens just below the
            // button.
            cmsLanguage.Show( btnSettings, 0, btnSettings.Height );
        }
    }
}
