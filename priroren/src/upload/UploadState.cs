namespace priroren.upload
{

	/// <summary>
	/// An enumeration that provides the current state of an upload.
	/// </summary>
	public enum UploadState
	{
		/// <summary>
		/// Data is still arriving; Complete and Error are the two end states.
		/// </summary>
		ReceivingData,
		Complete,
		Error
	}

}
