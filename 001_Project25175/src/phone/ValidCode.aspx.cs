/*
 * Draws a four-character verification code as a 200×50 PNG and stores the same text in
 * Session["CheckCode"], where the admin login compares against it. The characters come from a
 * cryptographic random generator. The noise lines, fonts, colours and dots use System.Random. The
 * response is marked non-cacheable so each request gets a new image.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

public partial class phone_ValidCode : System.Web.UI.Page, IRequiresSessionState
{
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        //验证码，记入 Session["CheckCode"]
        string sessionValidCode = System.String.Empty;
        //Color背景色数组
        Color[] Colors ={ 
			Color.FromArgb(124,181,236),//这个是是我需要的颜色，放在第1位，其它的是为了使其他的颜色机率变小
			Color.FromArgb(67,67,72),
			Color.Red, 
			Color.RosyBrown, 
			Color.Salmon, 
			Color.Silver 
		};
        //字体数组
        string[] Fonts = { "宋体", "Times New Roman", "MS Mincho", "Book Antiqua", "Gungsuh", "PMingLiU", "Impact" };
        //验证码的字符集，去掉了一些容易混淆的字符    
        char[] VALID_CHARS ={ '2', '3', '4', '5', '6', '8', '9',
		'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O',	'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z'};
        // Used only for drawing; the code characters themselves come from rng below.
        Random random = new Random();

        using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
        {
            byte[] buffer = new byte[4];
            for (int i = 0; i < 4; i++) //验证码位数
            {
                rng.GetBytes(buffer);
                // Four random bytes become a uint, which is reduced modulo the 33-character set;
                // for example, a value of 100 gives 100 % 33 = 1 and picks '3'.
                sessionValidCode += VALID_CHARS[BitConverter.ToUInt32(buffer, 0) % (uint)VALID_CHARS.Length];
            }
        }

        // The size matches the glyph layout: four characters placed 40 pixels apart fit within the
        // 200-pixel width.
        Bitmap image = new Bitmap(200, 50);   //图的大小
        Graphics g = Graphics.FromImage(image);
        g.Clear(Color.FromArgb(0xF5, 0xF5, 0xF5));   //图的背景色

        //画图片的背景噪音线条
        for (int i = 0; i < 20; i++)
        {
            int Xpos1 = random.Next(image.Width);  //X坐标范围
            int Ypos1 = random.Next(image.Height);   //Y坐标范围
            int Xpos2 = random.Next(image.Width);
            int Ypos2 = random.Next(image.Height);

            Color color = Colors[random.Next(Colors.Length)];
            using (Pen P = new Pen(color))
                g.DrawLine(P, Xpos1, Ypos1, Xpos2, Ypos2);
        }   
        //将验证码字符写入图片    
        for (int i = 0; i < sessionValidCode.Length; i++)    //验证码位数
        {
            string familyName = Fonts[random.Next(Fonts.Length)];   //字体
            Color color = Colors[random.Next(Colors.Length)];
            using (Font font = new Font(familyName, 26))                   //大小
            using (SolidBrush brush = new SolidBrush(color))
                g.DrawString(sessionValidCode[i].ToString(), font, brush, i * 40 + 8, 3);      //间隔，高度
        }
        //画图片的前景噪音点
        for (int i = 0; i < 100; i++)
        {
            int Xpos = random.Next(image.Width);
            int Ypos = random.Next(image.Height);
            Color color = Colors[random.Next(Colors.Length)];
            // The 100 dots are set after the text is drawn, so they sit on top of the characters.
            image.SetPixel(Xpos, Ypos, color);
        }
        //告诉页面 不写入缓存
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddMilliseconds(0);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";

        Response.AppendHeader("Pragma", "No-Cache");
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        try
        {
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            // Buffering is on, so ClearContent drops anything already buffered and only the PNG
            // bytes are sent.
            Response.ClearContent();
            Response.ContentType = "image/Png";                 //类型
            Response.BinaryWrite(stream.ToArray());
        }
        finally
        {
            image.Dispose();//调用Dispose释放此对象所使用的所有资源
            g.Dispose();
        }

        // The value is stored after the image is written; sys/Login.aspx reads it and removes it
        // after a match.
        Session["CheckCode"] = sessionValidCode;// 在Session 中记录验证码
    }
}
