/*
管理声音名字
*/


public class AudioNameDef
{
   
    /// <summary>
    /// Each value is a clip file name under Resources/Audio and also the key used by PlayAudio.
    /// </summary>
    public const string Background = "bgm1";//音乐
    public const string Background1 = "bgm2";//音乐
    public const string Background2 = "backgound2";//音乐1
    public const string Button = "Button";//按钮音效
    public const string Button1 = "Button1";//按钮音效1
    public const string Button2 = "Button2";//按钮音效2
	//开始
	public const string wji1 = "wji1";//发动机
	public const string wji2 = "wji2";//发动机急加速
	public const string zuoye = "zuoye";//工厂

	//第一关
	public const string diaogou = "diaogou";//掉钩
	public const string pz1 = "pz1";//碰撞1
	//第二关
	public const string pz2 = "pz2";//碰撞2
	public const string pz3 = "pz3";//碰撞3
	//第三关
	public const string pz4 = "pz4";//碰撞4
	public const string qiche1 = "qiche1";//汽车加载
	public const string qiche2 = "qiche2";//汽车落地
	public const string sc = "sc";//刹车

	//结束
	public const string tongguan = "tongguan";//通关
	public const string lose = "lose";//失败


    /// <summary>
    /// With this list empty, AdvanceResLoad loads nothing and every clip loads on its first
    /// PlayAudio.
    /// </summary>
    public static string[] s_PreLoadName = new string[] {
//音效管理器 预加载声音的名字
    };

}
