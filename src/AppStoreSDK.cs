/*
 * Sends App Store purchases to a native buy function that is linked into the app. The product
 * identifier is a fixed prefix plus the first parameter, and the other SDK hooks do nothing.
 */
using System.Runtime.InteropServices; 

public class AppStoreSDK:SDKBase
{
	private static string productID = "com.torberex.dntg.product.";
	//申明接口函数

	[DllImport("__Internal", EntryPoint="buy")]  
	
	private static extern void buy (string s);  

		
	public override void InitSDK(params string[] p_params)
	{
	
	}
	
	public override void SLogin(params string[] p_params)
	{
		
	}
	
	public override void SPay(params string[] p_params)
	{
		// An empty first parameter sends the prefix alone, and any other value is appended to it.
		// At least one parameter must be passed, or indexing [0] throws.
		if(p_params[0]== string.Empty)
		{
			buy(productID);
		}
		else
		{
			buy(productID+p_params[0]);
		}
	}
	
	public override void SExit(params string[] p_params)
	{
		
	}
	
	public override void SLogOut ()
	{
		
	}
	
	public override void RequestLoginCheck(FuncCallBack p_callback,params string[] p_params)
	{
		
	}
	
	public override void RequestPayCheck(FuncCallBack p_callback,params string[] p_params)
	{
		
	}
	
}
