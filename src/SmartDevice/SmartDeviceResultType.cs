namespace SmartDevice
{
	/// <summary>
	/// DoDecode の戻り値. 本体の結果コード (-1 から -127) はそのまま返り, フレームワークの値はその外にある.
	/// Companion は NOT_COMPLETE を -256 として比べる.
	/// </summary>
	public enum SmartDeviceResultType
	{
		SD_COM_RESULT_COMMON_BEGIN = 0,
		SD_COM_RESULT_FRAMEWORK_END = -128,
		SD_COM_RESULT_FRAMEWORK_NOT_COMPLETE = -256,
		SD_COM_RESULT_FRAMEWORK_INVALID_RESPONSE = -257,
		SD_COM_RESULT_FRAMEWORK_BUF_SIZE_MINUS = -258,
		SD_COM_RESULT_FRAMEWORK_BUF_SIZE_PLUS = -259,
	}
}
