/*
 * Declares the activation-code check states Verification and Activating, valued 0 and 1.
 */
namespace PublicGameData
{
	//**************************		激活码检查的状态		***********************
	public enum LOGINACTIVECODESTATE
	{
		Verification,
		Activating,
	}
}
