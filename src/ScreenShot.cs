/*
 * Saves the screen as a single PNG in persistent storage and loads it back as a texture. FilePath
 * is the one shared location, so each capture replaces the last. ICaptureScreenshot hands the
 * capture to Unity. ITakeScreenShot reads the pixels itself, scales them to 500 pixels high and
 * writes the PNG. Both must run through StartCoroutine and call the optional action only after the
 * file is written. Every LoadScreenShot overload goes through _ReadTexture.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class ScreenShot
{
    /// <summary>
    /// スクショのパス
    /// </summary>
    static string filepath = Application.persistentDataPath + "/Screenshot.png";

    public static string FilePath
    {
        get { return filepath; }
    }

    /// <summary>
    /// スクショのファイル名
    /// </summary>
    public static string FileName
    {
        get { return Path.GetFileName(FilePath); }
    }

	/// <summary>
	/// Shareで拡散するスクリーンショットを取る
	/// </summary>
	public static IEnumerator ICaptureScreenshot(System.Action action = null)
	{
		// 1. 毎フレーム描画処理終了後に実行
		yield return new WaitForEndOfFrame();

		// 書き出しは後のフレーム：前のスクショを消し、新しいファイルができるまで待つ
		File.Delete(FilePath);
		// The old file was deleted first because the loop below treats the file appearing as
		// completion; the coroutine keeps waiting until it exists.
		Application.CaptureScreenshot(FileName);
		while (!File.Exists(FilePath))
		{
			yield return null;
		}

		Debug.Log("ScreenshotPath---->" + FilePath);

		if (action != null)
		{
			action();
		}
	}
	
	/// <summary>
	/// スクリーンショットを取る
	/// </summary>
	public static IEnumerator ITakeScreenShot(System.Action action = null)
	{
		// 1. 毎フレーム描画処理終了後に実行
		yield return new WaitForEndOfFrame();

		// 取っておいた画像からTextureを作る
		var shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		// ReadPixels runs after WaitForEndOfFrame so the frame is fully drawn. The copy is then
		// resized to 500 pixels high with the screen's aspect; a 1920x1080 screen gives
		// (500/1080)*1920, or 888x500.
		shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);

		// サイズ縮小
		TextureScale.Bilinear(shot, (int)((500f / Screen.height) * Screen.width), 500);
		// Textureに描画
		shot.Apply();
		// 表示終わったらフレーム待ち
		yield return new WaitForEndOfFrame();

		byte[] bytes = shot.EncodeToPNG();
		// Only the encoded bytes are needed, so the texture is destroyed at once.
		Object.Destroy(shot);

		// FileMode.Create overwrites any earlier file. An error opening the stream is raised
		// outside the try and is not caught here.
		using (FileStream file = new FileStream(FilePath, FileMode.Create))
		{
			try
			{
				BinaryWriter bw = new BinaryWriter(file);
				bw.Write(bytes);
				Debug.Log("ScreenshotPath---->" + FilePath);
				bw.Close();
				if (action != null)
				{
					action();
				}
			}
			catch (System.Exception e)
			{
				Debug.LogWarning("ScreenshotPath---->" + FilePath);
				Debug.LogWarning(e.Message);
			}
		}
	}

	/// <summary>
	/// スクリーンショットのTextureを取得
	/// </summary>
	public static Texture LoadScreenShot()
	{
		// The default size is 580 pixels high with width set by the screen's aspect. LoadImage
		// resizes the texture to the PNG's own size when it succeeds.
		return _ReadTexture(FilePath, (int)((580f / Screen.height) * Screen.width), 580);
	}

	/// <summary>
	/// スクリーンショットのTextureを取得
	/// </summary>
	public static Texture LoadScreenShot(string path)
	{
		return _ReadTexture(path, (int)((580f / Screen.height) * Screen.width), 580);
	}

	/// <summary>
	/// スクリーンショットのTextureを取得
	/// </summary>
	public static Texture LoadScreenShot(int width, int height)
	{
		return _ReadTexture(FilePath, width, height);
	}

	/// <summary>
	/// スクリーンショットのTextureを取得
	/// </summary>
	public static Texture LoadScreenShot(string path, int width, int height)
	{
		return _ReadTexture(path, width, height);
	}

	private static Texture _ReadTexture(string path, int width, int height)
	{
		var bytes = ReadPngFile(path);

		Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);

		// If loading fails, the blank texture is still returned, but without the name and filter
		// settings.
		if (texture.LoadImage(bytes))
		{
			texture.name = "スクショ";
			texture.filterMode = FilterMode.Bilinear;
			texture.wrapMode = TextureWrapMode.Clamp;
		}

		return texture;
	}

    /// <summary>
    /// ファイル読み込み
    /// </summary>
    static byte[] ReadPngFile(string path)
    {
        byte[] readBinary = null;
        // A missing file throws from the FileStream constructor, outside the try. Read errors
        // inside the try are logged and leave the result null.
        using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            try
            {
                BinaryReader bin = new BinaryReader(fileStream);
                readBinary = bin.ReadBytes((int)bin.BaseStream.Length);
                bin.Close();                
                Debug.Log("ScreenshotPath---->" + path);
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("ScreenshotPath---->" + path);
                Debug.LogWarning(e.Message);
            }
        }
        return readBinary;
    }
}
