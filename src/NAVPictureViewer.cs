/*
 * Declares the COM contract for a picture viewer control: a dispatch-only interface of methods and
 * read-only properties for late-bound COM clients, a dispatch-only events interface, and two
 * delegates whose signatures match those events.
 */
using System.Runtime.InteropServices;

namespace NAVPictureViewer
{
#region COM INTERFACES
//This Interface holds the methods exposed by our control.
[System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
public interface INAVPictureViewer
{
	bool LoadPicture([In] object objStream);

	bool LoadPictureFromFile([In] string fileName);

	/// <summary>
	/// objStream is marked In and Out so changes to it are marshalled back to the COM caller.
	/// </summary>
	void GetPicture([In, Out] object objStream
		,[In] string pictureFormat
                ,[In] int width
                ,[In] int height
                ,[In] int xDPI
                ,[In] int yDPI);

	void ClearPicture();

	bool OpenFileDialog();

	bool SaveFileDialog();

	void ShowPicture();

	string PictureOpenFileName{get;}

	string PictureSaveFileName{get;}
        
	string PictureFormat{get;}

	float PictureHorzRes{get;}

	float PictureVertRes{get;}

        int PictureWidth { get; }

        int PictureHeight { get; }

        void RefreshPicture();

        void SetBackColorHTML([In] string pHTMLColorCode);

        void SetBackColorWin32([In] int pWin32ColorCode);
}

[System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
public interface INAVPictureViewerEvents
{
	/// <summary>
	/// Fixed DispIds let COM event sinks bind these methods by number, so the values must stay
	/// stable.
	/// </summary>
	[DispId(100)]
	void PictureDelete();

	[DispId(101)]
	void PicturePasted();
}

#endregion


#region DELEGATES
/// <summary>
/// Hidden from COM so it stays out of the type library; its signature matches PictureDelete.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public delegate void PictureDeleteEvent();

[System.Runtime.InteropServices.ComVisible(false)]
public delegate void PicturePastedEvent();
#endregion
}
