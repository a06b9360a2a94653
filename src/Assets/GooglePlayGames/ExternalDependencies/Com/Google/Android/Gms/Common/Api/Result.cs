namespace Com.Google.Android.Gms.Common.Api
{
	// Signature: Lcom/google/android/gms/common/api/Result;
	public interface Result
	{
		// Methods
		// Signature: ()Lcom/google/android/gms/common/api/Status;
		Com.Google.Android.Gms.Common.Api.Status getStatus();
	}
}
