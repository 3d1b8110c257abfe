/*
 * Groups a top-bar button's text, its PUIImageButton type and its click handler.
 */
namespace PublicClass
{
	//**************************		主界面顶部按钮		***********************
	public class LabButtonData
	{
		public string BtnName;
		public PUIImageButton.BTNTYPE BtnType;
		public UIEventListener.VoidDelegate ClickCallback;
	}
}
