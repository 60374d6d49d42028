/*
 * Drives PictureForm through the members the host calls, using pictures built in memory by
 * picture() and passed in and out through ComStream over memory streams. Menu items are reached by
 * name through the picture box's context menu. Drops go through the DropTarget subclass, which can
 * call the protected OnDragDrop. The ShowPicture test needs an X display, because it uses libX11
 * and HostWindows. The clipboard tests read and write the real clipboard.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HostStubs;
using NAVPictureViewer;
using Xunit;

/// <summary>
/// PictureForm, called as the host calls it, on pictures made here.
/// </summary>
public class PictureFormTests
{
    /// <summary>
    /// These X calls serve only the ShowPicture test, which walks the window tree and resizes the
    /// host sub-form.
    /// </summary>
    [DllImport("libX11.so.6")]
    private static extern IntPtr XOpenDisplay(IntPtr displayName);
    [DllImport("libX11.so.6")]
    private static extern int XResizeWindow(IntPtr display, IntPtr window, uint width, uint height);
    [DllImport("libX11.so.6")]
    private static extern int XSync(IntPtr display, bool discard);
    [DllImport("libX11.so.6")]
    private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent,
        out IntPtr children, out uint count);

    /// <summary>
    /// xUnit builds a new class instance for each test, so every test starts with its own form. It
    /// is a DropTarget only so the drop test can reach OnDragDrop.
    /// </summary>
    private readonly DropTarget _form = new DropTarget();

    /// <summary>
    /// A white picture of the given format, size and resolution.
    /// </summary>
    private static byte[] picture(ImageFormat format, int width, int height, float xDPI, float yDPI)
    {
        using (Bitmap bitmap = new Bitmap(width, height))
        using (MemoryStream stream = new MemoryStream())
        {
            // A new Bitmap starts out transparent, so it is cleared to white. Any black pixel
            // found later must then come from the form.
            using (Graphics graphics = Graphics.FromImage(bitmap)) graphics.Clear(Color.White);
            bitmap.SetResolution(xDPI, yDPI);
            bitmap.Save(stream, format);
            // ToArray returns every byte written, whatever the stream's position is after Save.
            return stream.ToArray();
        }
    }

    private bool load(byte[] bytes)
    {
        // The form gets the bytes through the ComStream's Read, the one reading member that does
        // work.
        return _form.LoadPicture(new ComStream(new MemoryStream(bytes)));
    }

    private byte[] get(string pictureFormat, int width, int height, int xDPI, int yDPI)
    {
        MemoryStream stream = new MemoryStream();
        // Only the ComStream's Write is used here. The empty format and zero sizes in most tests
        // return the loaded or pasted bytes unchanged.
        _form.GetPicture(new ComStream(stream), pictureFormat, width, height, xDPI, yDPI);
        return stream.ToArray();
    }

    private PictureBox pictureBox
    {
        // Single throws if the form holds no PictureBox or more than one. That makes these helpers
        // fail loudly if the form's layout changes.
        get { return _form.Controls.OfType<PictureBox>().Single(); }
    }

    private Label label
    {
        get { return _form.Controls.OfType<Label>().Single(); }
    }

    private void click(string item)
    {
        // "copy" becomes "copyToolStripMenuItem". PerformClick runs the handler without showing
        // the menu.
        pictureBox.ContextMenuStrip.Items[item + "ToolStripMenuItem"].PerformClick();
    }

    private string tempFile(byte[] bytes)
    {
        // GetTempFileName creates an empty file, which is then overwritten with the given bytes.
        string fileName = Path.GetTempFileName();
        File.WriteAllBytes(fileName, bytes);
        return fileName;
    }

    [Fact]
    public void LoadPictureShowsTheWatermarkAndSetsTheValues()
    {
        Assert.True(load(picture(ImageFormat.Png, 400, 200, 96, 96)));
        // The format is reported by the ImageFormat's name, such as "Png".
        Assert.Equal("Png", _form.PictureFormat);
        Assert.Equal(400, _form.PictureWidth);
        Assert.Equal(200, _form.PictureHeight);
        // The frame's left edge runs through the middle of the picture at x = 10.
        Assert.Equal(Color.Black.ToArgb(), ((Bitmap)pictureBox.Image).GetPixel(10, 100).ToArgb());
    }

    [Fact]
    public void LoadPictureOfInvalidDataGivesFalseAndTheLabel()
    {
        // A control's Visible reads false while its form is hidden, so the form is shown before
        // the label is checked.
        _form.Show();
        Assert.False(load(new byte[] { 1, 2, 3, 4 }));
        Assert.True(label.Visible);
        Assert.StartsWith("File ist not accessible", label.Text);
    }

    [Fact]
    public void LoadPictureFromFileLoadsAnExistingFileOnly()
    {
        byte[] bytes = picture(ImageFormat.Gif, 120, 60, 96, 96);
        string fileName = tempFile(bytes);
        Assert.True(_form.LoadPictureFromFile(fileName));
        Assert.Equal("Gif", _form.PictureFormat);
        Assert.Equal(120, _form.PictureWidth);
        // With no conversion, the loaded file comes back byte for byte.
        Assert.Equal(bytes, get("", 0, 0, 0, 0));
        Assert.False(_form.LoadPictureFromFile(fileName + ".missing"));
        // A failed load leaves the picture box without an image.
        Assert.Null(pictureBox.Image);
    }

    /// <summary>
    /// An 8 x 4 PNG at 72 x 144 dpi. Mono's System.Drawing writes no resolution into the files it
    /// saves, so this one was made with ImageMagick.
    /// </summary>
    private const string picture72x144 = "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAECAMAAACEE47CAAAAA1BMVEX///+nxBvIAAAACXBIWXMAAAsSAAAWJQFWJO7rAAAAC0lEQVQI12NgIAwAACQAAS4ecaAAAAAASUVORK5CYII=";

    [Fact]
    public void PictureValuesTellFormatSizeAndResolution()
    {
        Assert.True(load(Convert.FromBase64String(picture72x144)));
        Assert.Equal("Png", _form.PictureFormat);
        Assert.Equal(8, _form.PictureWidth);
        Assert.Equal(4, _form.PictureHeight);
        // A precision of 0 compares after rounding to whole numbers, so a stored resolution that
        // is slightly off still matches.
        Assert.Equal(72, _form.PictureHorzRes, 0);
        Assert.Equal(144, _form.PictureVertRes, 0);
    }

    [Fact]
    public void GetPictureWithoutConversionGivesTheLoadedBytes()
    {
        byte[] bytes = picture(ImageFormat.Png, 400, 200, 96, 96);
        load(bytes);
        Assert.Equal(bytes, get("", 0, 0, 0, 0));
    }

    /// <summary>
    /// A 400 x 200 picture at 96 dpi is 2 inches wide for each inch of height; the box in 1/2540
    /// inch that is too wide or too tall for it shrinks in that direction only. An empty format
    /// keeps the loaded picture's.
    /// </summary>
    [Theory]
    [InlineData("Jpeg", 5080, 5080, 96, 192, 96)]
    [InlineData("Jpeg", 2540, 5080, 192, 192, 96)]
    [InlineData("", 2540, 5080, 192, 192, 96)]
    public void GetPictureConvertsToTheFormatSizeAndResolution(string format, int width, int height, int dpi, int widthDots, int heightDots)
    {
        load(picture(ImageFormat.Gif, 400, 200, 96, 96));
        using (Image image = Image.FromStream(new MemoryStream(get(format, width, height, dpi, dpi))))
        {
            Assert.Equal(format == "" ? ImageFormat.Gif : ImageFormat.Jpeg, image.RawFormat);
            // Take the first row: 5080 x 5080 hundredths of a millimetre is 2 x 2 inches, or 192 x
            // 192 dots at 96 dpi. The 2:1 picture is too tall for that box, so the height shrinks
            // to 96. The second row is 1 x 2 inches at 192 dpi, or 192 x 384 dots, and again the
            // height shrinks to 96.
            Assert.Equal(new Size(widthDots, heightDots), image.Size);
        }
    }

    /// <summary>
    /// A 1 x 2/3 inch Wmf, which reads as 1440 x 960 dots at 1440 dpi.
    /// </summary>
    private const string wmf1x2by3Inch = "183GmgAAAAAAAKAFwAOgBQAAAADRVAEACQAAAx0AAAAAAAcAAAAAAAUAAAALAgAAAAAFAAAADALAA6AFBwAAABsEhAN4BSgAKAADAAAAAAA=";

    [Fact]
    public void GetPictureOfAWmfTakesAFifteenthOfItsResolution()
    {
        Assert.True(load(Convert.FromBase64String(wmf1x2by3Inch)));
        // A 2540 x 2540 box is 1 inch square. The result, 96 x 64, is 1440 x 960 divided by 15, a
        // 1 x 2/3 inch picture at 96 dpi.
        using (Image image = Image.FromStream(new MemoryStream(get("Png", 2540, 2540, 0, 0))))
            Assert.Equal(new Size(96, 64), image.Size);
    }

    [Fact]
    public void GetPictureOfAnUnknownFormatIsAnError()
    {
        load(picture(ImageFormat.Png, 40, 20, 96, 96));
        // "Jpeg" is accepted and "Jpg" is not. Assert.Throws<Exception> passes only for that exact
        // type, not for a subclass.
        Exception error = Assert.Throws<Exception>(() => get("Jpg", 0, 0, 0, 0));
        Assert.Contains("Valid pictureFormats", error.Message);
    }

    [Fact]
    public void ClearPictureClearsThePictureAndItsValues()
    {
        load(picture(ImageFormat.Png, 40, 20, 96, 96));
        _form.ClearPicture();
        Assert.Null(pictureBox.Image);
        Assert.Equal("", _form.PictureFormat);
        // Each sum checks both values at once.
        Assert.Equal(0, _form.PictureWidth + _form.PictureHeight);
        Assert.Equal(0, _form.PictureHorzRes + _form.PictureVertRes);
    }

    [Fact]
    public void ShowPictureFillsTheHostSubFormAndFollowsItsSize()
    {
        // ShowPicture looks for the "C/SIDE SubForm" window, so the host windows must exist first.
        // DoEvents lets the reparenting take effect.
        IntPtr subForm = HostWindows.Create();
        _form.ShowPicture();
        Application.DoEvents();
        Assert.False(_form.TopLevel);
        // 400 x 300 is the size that HostWindows gives the sub-form.
        Assert.Equal(new Size(400, 300), _form.Size);
        // Under Mono a form is two X windows, the handle inside the outer one; the outer one moves.
        IntPtr display = XOpenDisplay(IntPtr.Zero);
        IntPtr root, outer, parent, children;
        uint count;
        // The first query finds the outer Mono window. The second finds that window's parent,
        // which must be the host sub-form.
        XQueryTree(display, _form.Handle, out root, out outer, out children, out count);
        XQueryTree(display, outer, out root, out parent, out children, out count);
        Assert.Equal(subForm, parent);
        XResizeWindow(display, subForm, 300, 200);
        // XSync makes the server apply the resize before RefreshPicture reads the sub-form's size.
        XSync(display, false);
        _form.RefreshPicture();
        Assert.Equal(new Size(300, 200), _form.Size);
    }

    [Fact]
    public void SetBackColorTakesHtmlAndWin32Codes()
    {
        _form.SetBackColorHTML("#00FF00");
        Assert.Equal(Color.Lime.ToArgb(), _form.BackColor.ToArgb());
        // Win32 colours are laid out as 0x00BBGGRR, so 0x0000FF is red, while the HTML code lists
        // red first.
        _form.SetBackColorWin32(0x0000FF);
        Assert.Equal(Color.Red.ToArgb(), _form.BackColor.ToArgb());
    }

    [Fact]
    public void CopyPutsTheBitmapAndTheLoadedBytesOnTheClipboard()
    {
        byte[] bytes = picture(ImageFormat.Png, 40, 20, 96, 96);
        load(bytes);
        click("copy");
        IDataObject data = Clipboard.GetDataObject();
        Assert.True(Clipboard.ContainsImage());
        // The "Picture" format holds a MemoryStream of the loaded bytes, next to the bitmap.
        Assert.Equal(bytes, ((MemoryStream)data.GetData("Picture")).ToArray());
    }

    [Fact]
    public void PasteOfACopiedPictureIsGivenBackAsPasted()
    {
        byte[] bytes = picture(ImageFormat.Png, 40, 20, 96, 96);
        load(bytes);
        click("copy");
        int pasted = 0;
        _form.PicturePasted += delegate { pasted++; };
        click("paste");
        Assert.Equal(1, pasted);
        // "Pasted" returns exactly the pasted bytes.
        Assert.Equal(bytes, get("Pasted", 0, 0, 0, 0));
    }

    [Fact]
    public void PastePrefersAPictureToAFileList()
    {
        DataObject data = new DataObject();
        // The clipboard holds both formats at once, and the result shows that "Picture" wins.
        data.SetData("Picture", new MemoryStream(new byte[] { 1, 2, 3 }));
        data.SetData(DataFormats.FileDrop, new string[] { tempFile(new byte[] { 4, 5 }) });
        Clipboard.SetDataObject(data);
        click("paste");
        Assert.Equal(new byte[] { 1, 2, 3 }, get("Pasted", 0, 0, 0, 0));
        // SetData replaces the whole clipboard, so only the file list is left, and the file's
        // bytes are what gets pasted.
        Clipboard.SetData(DataFormats.FileDrop, new string[] { tempFile(new byte[] { 4, 5 }) });
        click("paste");
        Assert.Equal(new byte[] { 4, 5 }, get("Pasted", 0, 0, 0, 0));
    }

    [Fact]
    public void ContextMenuOpensWithAnEmptyClipboardAndNoPaste()
    {
        load(picture(ImageFormat.Png, 40, 20, 96, 96));
        Clipboard.Clear();
        ContextMenuStrip menu = pictureBox.ContextMenuStrip;
        // The menu is shown, so whatever work runs as it opens decides which items are enabled.
        menu.Show(pictureBox, Point.Empty);
        Assert.True(menu.Items["copyToolStripMenuItem"].Enabled);
        Assert.False(menu.Items["pasteToolStripMenuItem"].Enabled);
        menu.Close();
    }

    [Fact]
    public void DeleteTellsTheHost()
    {
        int deleted = 0;
        _form.PictureDelete += delegate { deleted++; };
        // The event fires even with no picture loaded.
        click("delete");
        Assert.Equal(1, deleted);
    }

    /// <summary>
    /// The form as it receives a drop.
    /// </summary>
    private class DropTarget : PictureForm
    {
        public void Drop(params string[] files)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, files);
            // The drop carries key state 0 at point 0,0, with Copy both allowed and chosen.
            OnDragDrop(new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }
    }

    [Fact]
    public void DropOfOneFileIsAPastedPicture()
    {
        int pasted = 0;
        _form.PicturePasted += delegate { pasted++; };
        string fileName = tempFile(new byte[] { 7, 8, 9 });
        // Two files, even the same file twice, paste nothing. A single file raises PicturePasted
        // once.
        _form.Drop(fileName, fileName);
        Assert.Equal(0, pasted);
        _form.Drop(fileName);
        Assert.Equal(1, pasted);
        Assert.Equal(new byte[] { 7, 8, 9 }, get("Pasted", 0, 0, 0, 0));
    }
}
