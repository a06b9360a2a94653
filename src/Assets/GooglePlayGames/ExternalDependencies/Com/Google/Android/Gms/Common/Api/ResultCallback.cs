namespace Com.Google.Android.Gms.Common.Api
{
	// Signature: Lcom/google/android/gms/common/api/ResultCallback<TR;>;
	public interface ResultCallback<R>
		where R : Com.Google.Android.Gms.Common.Api.Result
	{
		// Methods
		// Signature: (Lcom/google/android/gms/common/api/Result;)V
		void onResult(R arg_Result_1);
	}
}
