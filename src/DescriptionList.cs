
/// <summary>
/// 説明記述管理
/// </summary>
public class DescriptionList
{
	public	string desc_;					//! 内容文
	public	string id_;					//! idまたは名前

}
