/*
 * Declares three upload progress states.
 */
namespace priroren.upload
{
	public enum UploadState
	{
		/// <summary>
		/// Value zero, so default(UploadState) equals ReceivingData.
		/// </summary>
		ReceivingData,
		Complete,
		Error
	}
}
