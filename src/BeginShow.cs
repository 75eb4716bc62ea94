//菜单加载完后先显示的界面 (what the menu opens after loading; main by default)
public enum BeginShow
{
	main,
	level,
	challenge,
	level_energy,
	garage
}
