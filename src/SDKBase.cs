/*
 * Base class for the channel wrappers. Every hook is an empty virtual, so a subclass overrides
 * only what its channel uses. The Android handles stay null until a subclass assigns them.
 */
using UnityEngine;

public abstract class SDKBase
{
	protected AndroidJavaClass jc;
	protected AndroidJavaObject jo;

	public virtual void InitSDK(params string[] p_params)
	{
		
	}
	
	public virtual void SLogin(params string[] p_params)
	{
		
	}
	
	public virtual void SPay(params string[] p_params)
	{
		
	}
	
	public virtual void SExit(params string[] p_params)
	{
		
	}
	
	public virtual void SLogOut ()
	{
		
	}
	
	public virtual void RequestLoginCheck(FuncCallBack p_callback,params string[] p_params)
	{
		
	}
	
	public virtual void RequestPayCheck(FuncCallBack p_callback,params string[] p_params)
	{
		
	}
}
