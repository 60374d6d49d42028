using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace NAVPictureViewer
{
    [ComSourceInterfaces(typeof(INAVPictureViewerEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class PictureForm : Form, INAVPictureViewer
    {
        /// <summary>
        /// The field order Left, Top, Right, Bottom matches the Win32 RECT used by GetClientRect.
        /// </summary>
        [ Serializable]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        };

        /// <summary>
        /// Buffer size for reading streams.
        /// </summary>
        protected const int bufferSize = 1000 * 1000;

        //Memory streams are used for storing the picture. The picture stream is not disposed after loading the picture.
        //Memory streams can be accessed much faster than files.
        /// <summary>
        /// Memory stream containing the picture.
        /// </summary>
        protected MemoryStream mLoadStream = new MemoryStream();
        /// <summary>
        /// Memory stream returned by GetPicture.
        /// </summary>
        protected MemoryStream mGetStream = new MemoryStream();
        /// <summary>
        /// Memory stream containing the pasted picture.
        /// </summary>
        protected MemoryStream mPasteStream;
        /// <summary>
        /// Rectangle containing the windows size.
        /// </summary>
        protected RECT pRECT = new RECT();
        /// <summary>
        /// Handle of the parent window.
        /// </summary>
        protected IntPtr phWnd;

        //used variables
        protected string _pictureFormat;
        protected float _pictureHorzRes;
        protected float _pictureVertRes;
        protected int _pictureWidth;
        protected int _pictureHeight;
        protected string _openFileName;
        protected string _saveFileName;

        //used byte array
        protected byte[] byteBuffer = new byte[bufferSize];

        //used pointer
        protected IntPtr ptrBytesRead = Marshal.AllocHGlobal(4);
        protected IntPtr ptrBytesWritten = Marshal.AllocHGlobal(4);

        //DllImports
        [DllImport("User32.dll")]
        private static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, string windowTitle);
        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);
        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

        /// <summary>
        /// Constructor.
        /// </summary>
        public PictureForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Destructor.
        /// </summary>
        ~PictureForm()
        {
            //free pointer
            Marshal.FreeHGlobal(ptrBytesRead);
            Marshal.FreeHGlobal(ptrBytesWritten);
        }

        /// <summary>
        /// Loads a picture from a stream.
        /// </summary>
        /// <param name="objStream">Input stream</param>
        /// <returns>Returns TRUE if the picture was loaded successfully</returns>
        public bool LoadPicture(
            [In] object objStream)
        {
            // The argument must be a COM IStream; any other object yields null here.
            System.Runtime.InteropServices.ComTypes.IStream pStream =
                objStream as System.Runtime.InteropServices.ComTypes.IStream;

            //Read stream from Navision and store in memory stream.
            mLoadStream.SetLength(0);
            int bytesRead;
            do
            {
                // The COM IStream reports the number of bytes it read through an unmanaged 4-byte
                // pointer, not through a return value. The loop ends at the first read that
                // returns 0 bytes.
                pStream.Read(byteBuffer, bufferSize, ptrBytesRead);
                bytesRead = Marshal.ReadInt32(ptrBytesRead);
                if (bytesRead > 0)
                    mLoadStream.Write(byteBuffer, 0, bytesRead);
            } while (bytesRead > 0);

            //display picture
            ClearPicture();
            try
            {
                label1.Visible = false;
                mLoadStream.Seek(0, SeekOrigin.Begin);
                pictureBox1.Image = Image.FromStream(mLoadStream);
                setPictureValues();
                //try to display watermark
                try
                {
                    // Integer division: pictures less than 100 dots high give a width of 0, which
                    // the next line raises to 1.
                    Pen pen = new Pen(Color.Black);
                    pen.Width = pictureBox1.Image.Height / 100;
                    if (pen.Width == 0) pen.Width = 1;
                    FontFamily fontFamily = new FontFamily("Times New Roman");
                    // The watermark is drawn on a copy with the same resolution. The loaded
                    // picture itself is not changed, and the stored picture values stay those of
                    // the original.
                    Bitmap bm = new Bitmap(pictureBox1.Image);
                    bm.SetResolution(pictureBox1.Image.HorizontalResolution, pictureBox1.Image.VerticalResolution);
                    Graphics graphic = Graphics.FromImage(bm);
                    int middleX = pictureBox1.Image.Width / 2;
                    int middleY = pictureBox1.Image.Height / 2;
                    float fontSize = 200;
                    Font font = new Font(fontFamily, fontSize, FontStyle.Bold);
                    SizeF stringSize = graphic.MeasureString("NAVPictureViewer", font);
                    // Pictures 40 dots wide or less get no text or frame, but they are still
                    // replaced by the copied bitmap.
                    if (pictureBox1.Image.Width > 40)
                    {
                        if (stringSize.Width > pictureBox1.Image.Width - 20)
                        {
                            font.Dispose();
                            // The 200-point font is scaled down in proportion so the text fits the
                            // width minus a 10-dot margin on each side. Example: text 1800 wide on
                            // a 920-dot picture gives 200 / (1800 / 900), which is 100 points.
                            fontSize = fontSize / (stringSize.Width / (pictureBox1.Image.Width - 20));
                            font = new Font(fontFamily, fontSize, FontStyle.Bold);
                            stringSize = graphic.MeasureString("NAVPictureViewer", font);
                        }
                        // The frame is two text heights tall and centred vertically. The first
                        // line of text sits above the middle and the second line below it.
                        graphic.DrawRectangle(pen, 10, middleY - stringSize.Height,
                            pictureBox1.Image.Width - 20, stringSize.Height * 2);
                        graphic.DrawString("NAVPictureViewer", font, Brushes.Black,
                            middleX - stringSize.Width / 2, middleY - stringSize.Height);
                        graphic.DrawString("    Demo Version", font, Brushes.Black,
                            middleX - stringSize.Width / 2, middleY);
                    }
                    pictureBox1.Image.Dispose();
                    pictureBox1.Image = bm;
                    pictureBox1.Update();
                    graphic.Dispose();
                    font.Dispose();
                    fontFamily.Dispose();
                    pen.Dispose();
                }
                catch
                {
                    setLabel1Demo();
                }
                return true;
            }
            catch
            {
                setLabel1Invalid();
                return false;
            }
        }
        /// <summary>
        /// Loads a picture from a file.
        /// </summary>
        /// <param name="fileName">Located at the client</param>
        /// <returns>Returns TRUE if the picture was loaded successfully</returns>
        public bool LoadPictureFromFile(
            [In] string fileName)
        {
            ClearPicture();
            try
            {
                label1.Visible = false;
                if (File.Exists(fileName))
                {
                    // The file is read into the load stream, which GetPicture and Copy give back,
                    // so it is not kept open.
                    mLoadStream.SetLength(0);
                    using (FileStream file = File.OpenRead(fileName)) file.CopyTo(mLoadStream);
                    mLoadStream.Seek(0, SeekOrigin.Begin);
                    pictureBox1.Image = Image.FromStream(mLoadStream);
                    setPictureValues();
                }
                else
                {
                    // A missing file returns false without showing the invalid-picture label, and
                    // the previous picture is already cleared at this point.
                    return false;
                }
                //try to display watermark
                try
                {
                    Pen pen = new Pen(Color.Black);
                    pen.Width = pictureBox1.Image.Height / 100;
                    if (pen.Width == 0) pen.Width = 1;
                    FontFamily fontFamily = new FontFamily("Times New Roman");
                    Bitmap bm = new Bitmap(pictureBox1.Image);
                    bm.SetResolution(pictureBox1.Image.HorizontalResolution, pictureBox1.Image.VerticalResolution);
                    Graphics graphic = Graphics.FromImage(bm);
                    int middleX = pictureBox1.Image.Width / 2;
                    int middleY = pictureBox1.Image.Height / 2;
                    float fontSize = 200;
                    Font font = new Font(fontFamily, fontSize, FontStyle.Bold);
                    SizeF stringSize = graphic.MeasureString("NAVPictureViewer", font);
                    if (pictureBox1.Image.Width > 40)
                    {
                        if (stringSize.Width > pictureBox1.Image.Width - 20)
                        {
                            font.Dispose();
                            fontSize = fontSize / (stringSize.Width / (pictureBox1.Image.Width - 20));
                            font = new Font(fontFamily, fontSize, FontStyle.Bold);
                            stringSize = graphic.MeasureString("NAVPictureViewer", font);
                        }
                        graphic.DrawRectangle(pen, 10, middleY - stringSize.Height,
                            pictureBox1.Image.Width - 20, stringSize.Height * 2);
                        graphic.DrawString("NAVPictureViewer", font, Brushes.Black,
                            middleX - stringSize.Width / 2, middleY - stringSize.Height);
                        graphic.DrawString("    Demo Version", font, Brushes.Black,
                            middleX - stringSize.Width / 2, middleY);
                    }
                    pictureBox1.Image.Dispose();
                    pictureBox1.Image = bm;
                    pictureBox1.Update();
                    graphic.Dispose();
                    font.Dispose();
                    fontFamily.Dispose();
                    pen.Dispose();
                }
                catch
                {
                    setLabel1Demo();
                }
                return true;
            }
            catch
            {
                setLabel1Invalid();
                return false;
            }
        }
        /// <summary>
        /// Returns the loaded or pasted picture or the loaded picture
        /// modified through pictureFormat, widthNew, heightNew, xDPI or yDPI.
        /// Use an empty string to prevent an unwanted conversion.
        /// </summary>
        /// <param name="objStream">Output stream</param>
        /// <param name="pictureFormat">Currently used picture formats are: Bmp, Emf, Exif, Gif, Icon, Jpeg, Png, Tiff or Wmf</param>
        /// <param name="widthNew">Width for scaling in 1/2540 inch</param>
        /// <param name="heightNew">Height for scaling in 1/2540 inch</param>
        /// <param name="xDPI">Horizontal resolution</param>
        /// <param name="yDPI">Vertical resolution</param>
        public void GetPicture(
            [In][Out] object objStream,
            [In] string pictureFormat,
            [In] int widthNew,
            [In] int heightNew,
            [In] int xDPI,
            [In] int yDPI)
        {
            System.Runtime.InteropServices.ComTypes.IStream pStream =
                objStream as System.Runtime.InteropServices.ComTypes.IStream;

            mGetStream.SetLength(0);
            int bytesWritten;
            float xDPICurrent;
            float yDPICurrent;
            float xDPIUsed;
            float yDPIUsed;
            float pictureRatioCurrent;
            float pictureRatioNew;
            ImageFormat imageFormat;
            Bitmap bm = null;
            // Empty format with all sizes and resolutions at 0 means no conversion is wanted. The
            // loaded bytes are copied out unchanged, without decoding or re-encoding them. The
            // result has no watermark, because the watermark is only drawn on the displayed
            // bitmap.
            if (pictureFormat == String.Empty &&
                widthNew == 0 &&
                heightNew == 0 &&
                xDPI == 0 &&
                yDPI == 0)
            {
                if (mLoadStream == null) return;
                mLoadStream.Seek(0, SeekOrigin.Begin);
                do
                {
                    bytesWritten = mLoadStream.Read(byteBuffer, 0, bufferSize);
                    if (bytesWritten > 0)
                        pStream.Write(byteBuffer, bytesWritten, ptrBytesWritten);
                } while (bytesWritten > 0);
                return;
            }
            // "Pasted" returns the raw pasted bytes unchanged. That stream is filled only by paste
            // or drag-and-drop, and it stays null until one of these has happened.
            if (pictureFormat == "Pasted")
            {
                if (mPasteStream == null) return;
                mPasteStream.Seek(0, SeekOrigin.Begin);
                do
                {
                    bytesWritten = mPasteStream.Read(byteBuffer, 0, bufferSize);
                    if (bytesWritten > 0)
                        pStream.Write(byteBuffer, bytesWritten, ptrBytesWritten);
                } while (bytesWritten > 0);
                return;
            }
            // From here on, the output is rendered from the displayed image. That image already
            // carries the watermark when drawing it succeeded.
            if (pictureBox1.Image == null) return;
            // An empty format together with a size or dpi request keeps the format of the loaded
            // picture, as the displayed copy with the watermark has none. This is reached only
            // when at least one numeric argument is non-zero.
            if (pictureFormat == String.Empty) pictureFormat = _pictureFormat;
            switch (pictureFormat)
            {
                // A loaded picture of no known format keeps the format of the displayed image.
                case "":
                    imageFormat = pictureBox1.Image.RawFormat;
                    break;
                case "Bmp":
                    imageFormat = ImageFormat.Bmp;
                    break;
                case "Emf":
                    imageFormat = ImageFormat.Emf;
                    break;
                case "Exif":
                    imageFormat = ImageFormat.Exif;
                    break;
                case "Gif":
                    imageFormat = ImageFormat.Gif;
                    break;
                case "Icon":
                    imageFormat = ImageFormat.Icon;
                    break;
                case "Jpeg":
                    imageFormat = ImageFormat.Jpeg;
                    break;
                case "Png":
                    imageFormat = ImageFormat.Png;
                    break;
                case "Tiff":
                    imageFormat = ImageFormat.Tiff;
                    break;
                case "Wmf":
                    imageFormat = ImageFormat.Wmf;
                    break;
                default:
                    throw new Exception("GetPicture: Valid pictureFormats are:\nBmp, Emf, Exif, Gif, Icon, Jpeg, Png, Tiff, Wmf");
            }

            xDPICurrent = pictureBox1.Image.HorizontalResolution;
            yDPICurrent = pictureBox1.Image.VerticalResolution;
            // Wmf pictures report resolution 15 times higher than the other formats, and the
            // displayed copy with the watermark keeps it. It is divided here so xDPICurrent is on
            // the same scale as the _picture fields and as caller-supplied dpi values.
            if (_pictureFormat == "Wmf")
            {
                xDPICurrent = xDPICurrent / 15F;
                yDPICurrent = yDPICurrent / 15F;
            }

            //Set output resolution.
            if (xDPI > 0 && yDPI > 0)
            {
                xDPIUsed = xDPI;
                yDPIUsed = yDPI;
            }
            else
            {
                xDPIUsed = xDPICurrent;
                yDPIUsed = yDPICurrent;
            }

            //Scale to resolution widthNew and heightNew in 1/2540 inch
            if (widthNew > 0 && heightNew > 0)
            {
                // The current ratio is width over height corrected by the resolutions, so it
                // compares physical sizes, not pixel counts. Example: 400x200 dots at 96x96 dpi
                // gives 2.0; the same dots at 96 horizontal and 48 vertical dpi give 1.0, because
                // each row covers twice as much height.
                pictureRatioCurrent = ((float)_pictureWidth / (float)_pictureHeight) * _pictureVertRes / _pictureHorzRes;
                pictureRatioNew = (float)widthNew / (float)heightNew;
                // Only the dimension that is too large for the current ratio shrinks, so the
                // picture keeps its proportions and fits inside widthNew x heightNew. Example:
                // ratio 2.0 with a 5080 x 5080 request gives a height of 2540, and the width stays
                // 5080.
                if (pictureRatioNew > pictureRatioCurrent)
                    widthNew = (int)Math.Round(heightNew * pictureRatioCurrent, 0);
                else if (pictureRatioNew < pictureRatioCurrent)
                    heightNew = (int)Math.Round(widthNew / pictureRatioCurrent, 0);
                // Convert from 1/2540 inch to dots: dots = dpi * units / 2540. Example: 5080 units
                // (2 inches) at 96 dpi gives 192 dots, and 2540 units gives 96 dots.
                widthNew = (int)Math.Round(xDPIUsed * widthNew / 2540.0, 0);
                heightNew = (int)Math.Round(yDPIUsed * heightNew / 2540.0, 0);
                bm = new Bitmap(pictureBox1.Image, widthNew, heightNew);
            }
            else
            {
                bm = new Bitmap(pictureBox1.Image);
            }
            // The resolution is set after the bitmap is built, so the saved file carries the
            // requested dpi alongside the computed pixel size.
            bm.SetResolution(xDPIUsed, yDPIUsed);
            
            bm.Save(mGetStream, imageFormat);

            mGetStream.Seek(0, SeekOrigin.Begin);
            do
            {
                bytesWritten = mGetStream.Read(byteBuffer, 0, bufferSize);
                if (bytesWritten > 0)
                    pStream.Write(byteBuffer, bytesWritten, ptrBytesWritten);
            } while (bytesWritten > 0);

            bm.Dispose();
        }
        /// <summary>
        /// Clears the loaded picture.
        /// </summary>
        public void ClearPicture()
        {
            label1.Visible = false;
            pictureBox1.Image = null;
            _pictureFormat = String.Empty;
            _pictureHorzRes = 0;
            _pictureVertRes = 0;
            _pictureWidth = 0;
            _pictureHeight = 0;
        }
        /// <summary>
        /// Displays the OpenFileDialog
        /// </summary>
        /// <returns>Returns true if a file was selected or false if the OpenFileDialog was cancelled</returns>
        public bool OpenFileDialog()
        {
            // The file name is set only by the FileOk handler, so it stays empty when the dialog
            // is cancelled.
            _openFileName = String.Empty;
            openFileDialog1.FileName = String.Empty;
            openFileDialog1.Filter =
                "Picture files (*.bmp,*.emf,*.exf,*.gif,*.ico,*.jpg,*.png,*.tif,*.wmf)|" +
                "*.BMP;*.EMF;*.EXF;*.GIF;*.ICO;*.JPG;*.PNG;*.TIF;*.WMF|All (*.*)|*.*";
            return (openFileDialog1.ShowDialog().Equals(DialogResult.OK));
        }
        /// <summary>
        /// Displays the SaveFileDialog
        /// </summary>
        /// <returns>Returns true if a file was selected or false if the SaveFileDialog was cancelled</returns>
        public bool SaveFileDialog()
        {
            _saveFileName = String.Empty;
            string filterString;
            string titleString;
            // The save filter follows the format of the loaded picture. Unknown or empty formats
            // fall back to all files.
            switch (_pictureFormat)
            {
                case "Bmp":
                    filterString = "*.bmp";
                    break;
                case "Emf":
                    filterString = "*.emf";
                    break;
                case "Exif":
                    filterString = "*.exf";
                    break;
                case "Gif":
                    filterString = "*.gif";
                    break;
                case "Icon":
                    filterString = "*.ico";
                    break;
                case "Jpeg":
                    filterString = "*.jpg";
                    break;
                case "Png":
                    filterString = "*.png";
                    break;
                case "Tiff":
                    filterString = "*.tif";
                    break;
                case "Wmf":
                    filterString = "*.wmf";
                    break;
                default:
                    filterString = "*.*";
                    break;
            }
            if (_pictureFormat == "") titleString = "All";
            else titleString = _pictureFormat;
            saveFileDialog1.FileName = String.Empty;
            saveFileDialog1.Filter = titleString + " files (" + filterString + ")|" + filterString;
            return (saveFileDialog1.ShowDialog().Equals(DialogResult.OK));
        }
        /// <summary>
        /// Displays the picture as a non-modal form.
        /// </summary>
        public void ShowPicture()
        {
            //Show form as inner form. Search for the Windows classes "C/SIDE Form" and "C/SIDE SubForm"
            //(Spy++ from Visual C++).
            //GetWindowThreadProcessId defines the correct thread if Navision has more than one open forms.
            int pid;
            // The owning process is found from this window's thread. From its main window, the MDI
            // client, then the first "C/SIDE Form" and then its "C/SIDE SubForm" are looked up in
            // that order. Each FindWindowEx call searches only the direct children of the previous
            // result.
            GetWindowThreadProcessId(Handle, out pid);
            IntPtr hWnd = System.Diagnostics.Process.GetProcessById(pid).MainWindowHandle;
            hWnd = FindWindowEx(hWnd, IntPtr.Zero, "MDIClient", null);
            hWnd = FindWindowEx(hWnd, IntPtr.Zero, "C/SIDE Form", null);
            phWnd = FindWindowEx(hWnd, IntPtr.Zero, "C/SIDE SubForm", null);
            // TopLevel must be false before SetParent, so the form can act as a child window
            // inside the host subform.
            TopLevel = false;
            SetParent(Handle, phWnd);
            GetClientRect(phWnd, out pRECT);
            // The client rect starts at 0,0, so Right and Bottom are the width and height of the
            // parent's client area.
            Size = new System.Drawing.Size(pRECT.Right, pRECT.Bottom);
            Location = new System.Drawing.Point(0, 0);
            Show();
        }
        /// <summary>
        /// Redisplays the picture as a non-modal form to repaint.
        /// </summary>
        public void RefreshPicture()
        {
            GetClientRect(phWnd, out pRECT);
            Size = new System.Drawing.Size(pRECT.Right, pRECT.Bottom);
            Location = new System.Drawing.Point(0, 0);
            this.Refresh();
        }
        /// <summary>
        /// Sets background color of the form.
        /// </summary>
        /// <param name="pHTMLColorCode">Holds the HTML color code.It can be #RRGGBB and any of these:
        /// 'maroon', 'red', 'orange', 'yellow', 'olive', 'purple', 'fuchsia', 'white', 'lime', 'green'
        /// 'navy', 'blue', 'aqua', 'teal', 'black', 'silver', 'gray'</param>
        public void SetBackColorHTML(
            [In] string pHTMLColorCode)
        {
            BackColor = ColorTranslator.FromHtml(pHTMLColorCode);
        }
        /// <summary>
        /// Sets background color of the form.
        /// </summary>
        /// <param name="pWin32ColorCode">Holds the weird Win 32 color code, stored as long (or int). 
        /// The red component, green component, and blue component are stored in the first three bytes. 
        /// The last (most significant) byte is not used.</param>
        public void SetBackColorWin32(
            [In] int pWin32ColorCode)
        {
            // FromWin32 reads red from the lowest byte, then green, then blue.
            BackColor = ColorTranslator.FromWin32(pWin32ColorCode);
        }

        /// <summary>
        /// Format (e.g. being one of Bmp, Emf, Exif, Gif, Icon, Jpeg, Png, Tiff, Wmf)
        /// of loaded picture.
        /// </summary>
        public string PictureFormat
        {
            get { return _pictureFormat; }
        }
        /// <summary>
        /// Horizontal resolution of loaded picture in dpi.
        /// </summary>
        public float PictureHorzRes
        {
            get { return _pictureHorzRes; }
        }
        /// <summary>
        /// Vertical resolution of loaded picture in dpi.
        /// </summary>
        public float PictureVertRes
        {
            get { return _pictureVertRes; }
        }
        /// <summary>
        /// Width of loaded picture in dots.
        /// </summary>
        public int PictureWidth
        {
            get { return _pictureWidth; }
        }
        /// <summary>
        /// Height of loaded picture in dots.
        /// </summary>
        public int PictureHeight
        {
            get { return _pictureHeight; }
        }
        /// <summary>
        /// Filename and path of selected file in OpenFileDialog.
        /// Use this property when <c>OpenFileDialog</c> was not cancelled.
        /// </summary>
        public string PictureOpenFileName
        {
            get { return _openFileName; }
        }
        /// <summary>
        /// Filename and path of selected file in SaveFileDialog.
        /// Use this property when <c>SaveFileDialog</c> was not cancelled.
        /// </summary>
        public string PictureSaveFileName
        {
            get { return _saveFileName; }
        }
        //Event declarations
        /// <summary>
        /// Event <c>PictureDelete</c> will be generated if user selects 'Delete' in context menu.
        /// </summary>
        public event PictureDeleteEvent PictureDelete;
        /// <summary>
        /// Event <c>PicturePasted</c> will be generated if user selects 'Paste' in context menu
        /// and clipboard contains a bitmap.
        /// </summary>
        public event PicturePastedEvent PicturePasted;

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            _openFileName = openFileDialog1.FileName;
        }

        private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            _saveFileName = saveFileDialog1.FileName;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Every paint resizes the form to fill the parent's client area, so it follows changes
            // in the host window's size. phWnd is set only by ShowPicture.
            GetClientRect(phWnd, out pRECT);
            Size = new System.Drawing.Size(pRECT.Right, pRECT.Bottom);
            Location = new System.Drawing.Point(0, 0);
            base.OnPaint(e);
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            infoToolStripMenuItem.Enabled = (pictureBox1.Image != null);
            copyToolStripMenuItem.Enabled = (pictureBox1.Image != null);
            // GetDataObject gives null when the clipboard is empty.
            IDataObject data = Clipboard.GetDataObject();
            pasteToolStripMenuItem.Enabled = data != null &&
                (data.GetDataPresent("Picture") ||
                data.GetDataPresent(DataFormats.FileDrop));
            // Delete also stays enabled when only the label is visible, for example after a failed
            // load.
            deleteToolStripMenuItem.Enabled = (pictureBox1.Image != null || label1.Visible == true);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Two formats are placed on the clipboard: a bitmap for other applications and the raw
            // loaded bytes under "Picture" for paste within this viewer. The bitmap includes the
            // watermark. Both go in one data object, since each Clipboard.Set call replaces it.
            DataObject data = new DataObject();
            data.SetImage(pictureBox1.Image);
            mLoadStream.Seek(0, SeekOrigin.Begin);
            data.SetData("Picture", mLoadStream);
            Clipboard.SetDataObject(data);
        }

        protected virtual void OnPictureDelete(EventArgs e)
        {
            if (PictureDelete != null)
                PictureDelete();
        }

        protected virtual void OnPicturePasted(EventArgs e)
        {
            if (PicturePasted != null)
                PicturePasted();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IDataObject data = Clipboard.GetDataObject();
            // A "Picture" entry is preferred over a file drop. The bitmap format alone does not
            // enable paste.
            if (data.GetDataPresent("Picture"))
            {
                label1.Visible = false;
                if (mPasteStream != null) mPasteStream.Dispose();
                // "as" gives null if the clipboard data is not a MemoryStream. In that case
                // GetPicture("Pasted") returns nothing.
                mPasteStream = data.GetData("Picture") as MemoryStream;
                OnPicturePasted(new EventArgs());
                return;
            }
            if (data.GetDataPresent(DataFormats.FileDrop))
            {
                filePaste(data.GetData(DataFormats.FileDrop));
                return;
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnPictureDelete(new EventArgs());
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("NAVPictureViewer 2.3\nDemo Version\n\n" +
                "Author: Jane Doe\nE-Mail: info@viewer.example\n" +
                "Homepage: www.viewer.example");
        }
        /// <summary>
        /// Automatically set file dimensions and format
        /// </summary>
        private void setPictureValues()
        {
            _pictureWidth = pictureBox1.Image.Width;
            _pictureHeight = pictureBox1.Image.Height;
            _pictureHorzRes = pictureBox1.Image.HorizontalResolution;
            _pictureVertRes = pictureBox1.Image.VerticalResolution;
            ImageFormat imageFormat = pictureBox1.Image.RawFormat;
            if (imageFormat.Equals(ImageFormat.Bmp))
            {
                _pictureFormat = "Bmp";
            }
            else if (imageFormat.Equals(ImageFormat.Emf))
            {
                _pictureFormat = "Emf";
            }
            else if (imageFormat.Equals(ImageFormat.Exif))
            {
                _pictureFormat = "Exif";
            }
            else if (imageFormat.Equals(ImageFormat.Gif))
            {
                _pictureFormat = "Gif";
            }
            else if (imageFormat.Equals(ImageFormat.Icon))
            {
                _pictureFormat = "Icon";
            }
            else if (imageFormat.Equals(ImageFormat.Jpeg))
            {
                _pictureFormat = "Jpeg";
            }
            else if (imageFormat.Equals(ImageFormat.Png))
            {
                _pictureFormat = "Png";
            }
            else if (imageFormat.Equals(ImageFormat.Tiff))
            {
                _pictureFormat = "Tiff";
            }
            else if (imageFormat.Equals(ImageFormat.Wmf))
            {
                _pictureFormat = "Wmf";
                // Width, height and resolution of a Wmf are all divided by 15. The dpi ratio and
                // the pixel ratio used in GetPicture therefore stay the same as before scaling.
                // Integer division drops the remainder, so 1000 dots become 66.
                _pictureWidth = _pictureWidth / 15;
                _pictureHeight = _pictureHeight / 15;
                _pictureHorzRes = _pictureHorzRes / 15F;
                _pictureVertRes = _pictureVertRes / 15F;
            }
            else
            {
                _pictureFormat = "";
            }
        }

        private void setLabel1Invalid()
        {
            label1.Text = "File ist not accessible or invalid picture format.\n" +
                "Format must be one of Bmp, Emf, Exif, Gif, Icon, Jpeg, Png, Tiff, Wmf.";
            label1.Visible = true;
        }

        private void setLabel1Demo()
        {
            label1.Text = "Demo version      Demo version      Demo version      Demo version      " +
            "Demo version      Demo version      Demo version      Demo version      Demo version      " +
            "Demo version      Demo version      Demo version";
            label1.Visible = true;
        }

        private void infoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(String.Format("Format {0}\nWidth {1} dots\nHeight {2} dots\n" +
                "Horiz. Res. {3} dpi\nVert. Res. {4} dpi", _pictureFormat,
                _pictureWidth, _pictureHeight, _pictureHorzRes, _pictureVertRes));
        }

        private void filePaste(object obj)
        {
            label1.Visible = false;
            if (mPasteStream != null) mPasteStream.Dispose();
            mPasteStream = null;
            string[] files = (string[])obj;
            // Only a drop of exactly one existing file is accepted. The earlier pasted picture is
            // already gone even when the drop is rejected, and GetPicture("Pasted") returns nothing.
            if (files.Length == 1 && File.Exists(files[0]))
            {
                FileStream f = File.OpenRead(files[0]);
                mPasteStream = new MemoryStream();
                // SetLength sizes the internal buffer, so GetBuffer can receive the whole file in
                // one Read. The cast to int limits this to files under 2 GB.
                mPasteStream.SetLength(f.Length);
                f.Read(mPasteStream.GetBuffer(), 0, (int)f.Length);
                f.Close();
                OnPicturePasted(new EventArgs());
            }
        }

        private void PictureForm_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        private void PictureForm_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) return;
            filePaste(e.Data.GetData(DataFormats.FileDrop));
        }
    }
}
