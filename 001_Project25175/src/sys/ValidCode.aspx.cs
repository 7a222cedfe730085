/*
 * Returns a PNG image of a four-character verification code and stores the same code in
 * Session["CheckCode"]. The characters are chosen with a cryptographic random generator. Drawing
 * uses System.Random: ten random lines, each character in a random font and colour, then 100 noise
 * pixels. Cache headers ask browsers not to reuse the image. The session value is written after
 * the image has been sent to the response.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;

using Train_Common;
using Train_BLL;
using Train_DBUtility;
using System.Drawing.Text;

public partial class sys_ValidCode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //色彩
        Color[] C = new Color[6]{   Color.FromArgb(124, 181, 236),Color.FromArgb(67,67,72),
            Color.Red, Color.RosyBrown, Color.Salmon, Color.Silver};

        //字型
        string[] FontName = new string[]{ "Times New Roman","MS Mincho","Book Antiqua","Gungsuh",
            "PMingLiU","Impact"};

        // 随机数  strNum为验证码
        string strNum = string.Empty;

        // 可能的字母和数字，删除了易混淆的0/1
        char[] mRequestString ={ '2','3','4' ,'5','6','8', '9', 'A' ,'B','C','D','E','F',
			'G', 'H' ,'I','J','K','L','M','N','O','P' ,'Q','R','S','T','U','V','W','X','Y','Z'};
        // Only used for drawing positions, fonts and colours. The code characters themselves come
        // from the RandomNumberGenerator below.
        Random Rand = new Random();

        // 图片的宽度和高度
        int int_ImgHeight = 50, int_ImgWidth = 200;

        // 分别产生4个随机的字符
        byte[] randomBytes = new byte[4];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            for (int i = 0; i < 4; i++)
            {
                rng.GetBytes(randomBytes);
                // Each pass fills four fresh bytes, reads them as a UInt32 and takes the remainder
                // by the 33 characters in the set. For example, a value of 100 gives 100 % 33 = 1,
                // which selects '3'.
                strNum += mRequestString[BitConverter.ToUInt32(randomBytes, 0) % (uint)mRequestString.Length];
            }
        }

        // The canvas is 200×50. Graphics g draws into it and both are released in the finally
        // block after saving.
        Bitmap Bmp = new Bitmap(int_ImgWidth, int_ImgHeight);    //声明一个Bitmap对象
        Graphics g = Graphics.FromImage(Bmp);
        g.Clear(Color.FromArgb(245, 245, 245));       //用偏白色清除画布

        // Ten lines with random end points and random palette colours are drawn first, so the
        // characters are painted over them.
        for (int i = 0; i < 10; i++)
        {
            int x1 = Rand.Next(int_ImgWidth);
            int y1 = Rand.Next(int_ImgHeight);
            int x2 = Rand.Next(int_ImgWidth);
            int y2 = Rand.Next(int_ImgHeight);
            Color crl = C[Rand.Next(C.Length)];
            using (Pen P = new Pen(crl))
                g.DrawLine(P, x1, y1, x2, y2);
        }

        // Each character gets a 26-point font picked from the list and is placed at x = i * 40 +
        // 8, y = 3. The four characters land at x = 8, 48, 88 and 128.
        for (int i = 0; i < strNum.Length; i++)
        {
            string f = FontName[Rand.Next(FontName.Length)];    //字体
            Color mainColor = C[Rand.Next(C.Length)];
            using (System.Drawing.Font F = new System.Drawing.Font(f, 26f))
            using (SolidBrush B = new SolidBrush(mainColor))
                g.DrawString(strNum[i].ToString(), F, B, i * 40 + 8, 3);
        }

        // 图片上随机产生100个噪点，给用户设置难度，最容易解决的方法就是ocr识别，然后加上噪点去识别
        for (int i = 0; i < 100; i++)
        {
            // One hundred single pixels in palette colours are set after the text, so some of them
            // fall on the characters.
            int x = Rand.Next(Bmp.Width);
            int y = Rand.Next(Bmp.Height);
            Color crl = C[Rand.Next(C.Length)];
            Bmp.SetPixel(x, y, crl);
        }

        // These headers make each request for the image produce a new code rather than a cached
        // picture.
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddMilliseconds(0);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";
        Response.AppendHeader("Pragma", "No-Cache");
        MemoryStream Mstream = new MemoryStream();

        try
        {
            // The bitmap is encoded into a memory stream first, then the response body is cleared
            // and the bytes are written with a PNG content type.
            Bmp.Save(Mstream, System.Drawing.Imaging.ImageFormat.Png);
            Response.ClearContent();
            Response.ContentType = "image/Png";
            Response.BinaryWrite(Mstream.ToArray());
        }
        finally
        {
            Bmp.Dispose();
            g.Dispose();
        }

        // The stored code contains only upper-case letters and digits, exactly as drawn.
        Session["CheckCode"] = strNum;
    }
}
