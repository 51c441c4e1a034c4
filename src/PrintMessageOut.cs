/*
 * Wraps an instance method that takes one string and returns nothing, so it can be stored and
 * called later as a callback. The constructor hands the target object, the method name and the JVM
 * descriptor for that shape to the base class. The base class uses createDelegateHelper to bind a
 * private MessageDelegate by name. invoke and dynamicInvokeHelper then call through that bound
 * delegate.
 */
namespace telberix
{
	using AssemblyInfo = com.ms.wfc.app.AssemblyInfo;
	public sealed class PrintMessageOut : com.ms.lang.Delegate
	{
		public PrintMessageOut(object @object, System.String method) : base(@object, method, "(Ljava/lang/String;)V")
		{
		}
		public void  invoke(System.String strMessage)
		{
			((MessageDelegate)__sysDelegate).Invoke(strMessage);
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		[com.ms.vjsharp.cor.JavaFlags(32769)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override System.Delegate createDelegateHelper(System.Object @object, System.String method)
		{
			// Binding by name throws if the target has no matching void method that takes one
			// string.
			return System.Delegate.CreateDelegate(typeof(MessageDelegate), @object, method);
		}
		[com.ms.vjsharp.cor.JavaFlags(32769)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override System.Object dynamicInvokeHelper(System.Object[] args)
		{
			System.Object[] newArgs = new System.Object[args.Length];
			MessageDelegate deleg = (MessageDelegate) (__sysDelegate);
			// Only the first argument is copied into the new array, so args must hold at least one
			// element.
			newArgs[0] = args[0];
			return deleg.DynamicInvoke(newArgs);
		}
		[com.ms.vjsharp.cor.JavaFlags(32818)]
		[com.ms.vjsharp.cor.InnerAttribute()]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		private delegate void  MessageDelegate(System.String strMessage);
	}
}
