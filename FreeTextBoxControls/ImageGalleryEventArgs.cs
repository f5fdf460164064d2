/*
 * Carries the operation type and the full path of an image gallery file operation to event
 * handlers. A handler can call Cancel to set IsCancel to true, and nothing here sets it back to
 * false.
 */
using System;

namespace FreeTextBoxControls
{
	public class ImageGalleryEventArgs : EventArgs 
	{
		private OperationType _OperatorType;
		private string _fullpath;

		private bool isCancel;

		#region 构造函数
		/// <summary>
		/// With this constructor, FullPath stays null and OperatorType stays at its default, the
		/// first member GoToFolder.
		/// </summary>
		public ImageGalleryEventArgs()
		{
		}

		public ImageGalleryEventArgs(FreeTextBoxControls.OperationType _OperatorType,string _fullpath)
		{
			this._fullpath = _fullpath;
			this._OperatorType = _OperatorType;
		}
		#endregion

		#region 属性
		/// <summary>
		/// 操作类型
		/// </summary>
		public OperationType OperatorType
		{
			get
			{
				return this._OperatorType;
			}
			set
			{
				this._OperatorType = value;
			}
		}

		/// <summary>
		/// Read-only, so only the two-argument constructor can supply the path.
		/// </summary>
		public string FullPath
		{
			get
			{
				return this._fullpath;
			}
		}

		/// <summary>
		/// 取消
		/// </summary>
		public bool IsCancel
		{
			get
			{
				return this.isCancel;
			}
		}
		#endregion

		#region 取消操作
		public void Cancel()
		{
			this.isCancel = true;
		}
		#endregion
	}
}
