using System.ComponentModel;

namespace FreeTextBoxControls
{
	#region 文件操作类型
	/// <summary>
	/// 文件操作类型
	/// </summary>
	public enum OperationType
	{
		/// <summary>
		/// 转向目录
		/// </summary>
		[Description("转向目录")]
		GoToFolder,
		/// <summary>
		/// 获取当前目录信息
		/// </summary>
		[Description("获取当前目录信息")]
		GetCurrentFolderInfo,
		/// <summary>
		/// 删除目录
		/// </summary>
		[Description("删除目录")]
		DeleteFolder,
		/// <summary>
		/// 创建目录
		/// </summary>
		[Description("创建目录")]
		CreateFolder,
		/// <summary>
		/// 删除文件
		/// </summary>
		[Description("删除文件")]
		DeleteFile,
		/// <summary>
		/// 上传文件
		/// </summary>
		[Description("上传文件")]
		UploadFile,
	}
	#endregion
}
