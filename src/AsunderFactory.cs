/*
 * Builds the object that splits one inspection declaration bill, choosing its class by name from
 * the "AsunderBill" assembly at run time. Every per-kind method follows the same steps: load the
 * assembly once into the shared field `ass`, look up one fixed type name, create it with its
 * parameterless constructor, and cast it to AsunderInterface. It then passes the data object to
 * AsunderBillInfo before returning the instance. AsunderBill is the dispatcher. It picks the Out
 * or In family from the runtime class name of the data object, then the member within that family
 * from the declaration type code.
 */
namespace telberix
{
	using System;
	using System.Reflection;

	using System.Runtime.CompilerServices;
	/// <summary>
	/// 拆报厂方法
	/// </summary>
	public class AsunderFactory
	{
		/// <summary>
		/// Shared by every method and loaded on first use. If Assembly.Load throws, the field stays
		/// null and the next call tries the load again.
		/// </summary>
		private static Assembly ass;

		/// <summary>
		/// 门户检疫出境TY报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckInTYBill(Object @object)
		{
			// The check-then-assign keeps later calls from repeating the load, so the assembly is
			// resolved by name only once per process.
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Type.GetType returns null for an unknown name, and Activator.CreateInstance(null)
			// then throws ArgumentNullException. Renaming a class in AsunderBill therefore breaks
			// this method at run time, not at compile time.
			System.Type type = ass.GetType("AsunderBill.AsunderCheckInTY");
			// The type needs a public parameterless constructor and must implement
			// AsunderInterface, or the cast throws InvalidCastException.
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			// The data object is handed over before the instance is returned, so callers receive
			// an instance that has already been given its bill data.
			asIf.AsunderBillInfo(@object);
			return asIf;
		}


		/// <summary>
		/// 门户卫检出境JM快速报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckInJMBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Same steps as AsunderCheckInTYBill; only the type name differs.
			System.Type type = ass.GetType("AsunderBill.AsunderCheckInJM");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫入境JM快速报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckOutJMBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Chosen by AsunderBill for an Out object with code "4407".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckOutJM");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫出境ZS报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckInZSBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Chosen by AsunderBill for an In object with code "4420".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckInZS");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫入境ZS报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckOutZSBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Chosen by AsunderBill for an Out object with code "4420".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckOutZS");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}


		/// <summary>
		/// 门户检疫出境HZ报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckInHZBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Chosen by AsunderBill for an In object with code "4413".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckInHZ");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫入境HZ报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckOutHZBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Chosen by AsunderBill for an Out object with code "4413".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckOutHZ");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫出境ZH报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckInZHBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Chosen by AsunderBill for an In object with code "48".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckInZH");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫入境ZH报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckOutZHBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Chosen by AsunderBill for an Out object with code "48".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckOutZH");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫出境GZ报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckInGZBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Chosen by AsunderBill for an In object with code "4400".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckInGZ");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫入境GZ报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckOutGZBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Chosen by AsunderBill for an Out object with code "4400".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckOutGZ");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}


		/// <summary>
		/// 门户检疫入境TY报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckOutTYBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Chosen by AsunderBill for an Out object with code "4419".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckOutTY");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫出境NS报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckInNSBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// No branch of AsunderBill calls this method, so it is reached only by a direct call.
			System.Type type = ass.GetType("AsunderBill.AsunderCheckInNS");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫入境NS报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckOutNSBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// No branch of AsunderBill calls this method either; the NS types are reached only by
			// direct calls.
			System.Type type = ass.GetType("AsunderBill.AsunderCheckOutNS");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫出境SD报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckInSDBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Chosen by AsunderBill for an In object with code "4404".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckInSD");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫入境SD报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckOutSDBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// Chosen by AsunderBill for an Out object with code "4404".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckOutSD");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫出境通用报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckInDefaultBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// The type name has no region suffix. It is the fallback for In objects whose code
			// matches none of the listed codes and is not "0".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckIn");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}

		/// <summary>
		/// 门户检疫入境通用报检报文拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderCheckOutDefaultBill(Object @object)
		{
			if (ass == null)
			{
				ass = Assembly.Load("AsunderBill");
			}
			// The fallback type for Out objects whose code matches none of the listed codes and is
			// not "0".
			System.Type type = ass.GetType("AsunderBill.AsunderCheckOut");
			AsunderInterface asIf = (AsunderInterface)(System.Activator.CreateInstance(type));
			asIf.AsunderBillInfo(@object);
			return asIf;
		}


		/// <summary>
		/// 拆报
		/// </summary>
		/// <param name="object">数据对象</param>
		/// <param name="strDeclType">报检类型代码</param>
		/// <returns>接口AsunderInterface</returns>
		public static AsunderInterface AsunderBill(Object @object, String strDeclType)
		{
			// Stays null when the object's class is neither of the two recognised names.
			AsunderInterface AsIf = null;
			// The name includes the namespace, so an instance of clsCiq_Out_Aplset declared in
			// namespace module40 gives "module40.clsCiq_Out_Aplset". A null @object throws
			// NullReferenceException here.
			String strName = @object.GetType().ToString();
			// Out objects map to the AsunderCheckOut* family.
			if (strName.Equals("module40.clsCiq_Out_Aplset"))
			{
				// Codes are compared exactly and in this order, and a null strDeclType throws
				// here. For example, "4413" fails "4419", "4407", "48", "4404" and "4420", then
				// matches and goes to AsunderCheckOutHZBill.
				if (strDeclType.Equals("4419"))
				{
					AsIf = AsunderCheckOutTYBill(@object);
				}
				else
				{
					if (strDeclType.Equals("4407"))
					{
						AsIf = AsunderCheckOutJMBill(@object);
					}
					else
					{
						// Whole-string comparison, so "4800" does not match "48" and falls through
						// to the default type.
						if (strDeclType.Equals("48"))
						{
							AsIf = AsunderCheckOutZHBill(@object);
						}
						else
						{
							if (strDeclType.Equals("4404"))
							{
								AsIf = AsunderCheckOutSDBill(@object);
							}
							else
							{
								if (strDeclType.Equals("4420"))
								{
									AsIf = AsunderCheckOutZSBill(@object);
								}
								else
								{
									if (strDeclType.Equals("4413"))
									{
										AsIf = AsunderCheckOutHZBill(@object);
									}
									else
									{
										if (strDeclType.Equals("4400"))
										{
											AsIf = AsunderCheckOutGZBill(@object);
										}
										else
										{
											// "0" returns null before any assembly load or
											// instance creation.
											if (strDeclType.Equals("0"))
											{
												return null;
											}
											else
											{
												// Every other code, including "", gets the generic
												// splitter.
												AsIf = AsunderCheckOutDefaultBill(@object);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				// In objects use the same code table, mapped to the AsunderCheckIn* family.
				if (strName.Equals("module41.clsCiq_In_Aplset"))
				{
					if (strDeclType.Equals("4419"))
					{
						AsIf = AsunderCheckInTYBill(@object);
					}
					else
					{
						if (strDeclType.Equals("4407"))
						{
							AsIf = AsunderCheckInJMBill(@object);
						}
						else
						{
							if (strDeclType.Equals("48"))
							{
								AsIf = AsunderCheckInZHBill(@object);
							}
							else
							{
								if (strDeclType.Equals("4404"))
								{
									AsIf = AsunderCheckInSDBill(@object);
								}
								else
								{
									if (strDeclType.Equals("4420"))
									{
										AsIf = AsunderCheckInZSBill(@object);
									}
									else
									{
										if (strDeclType.Equals("4413"))
										{
											AsIf = AsunderCheckInHZBill(@object);
										}
										else
										{
											if (strDeclType.Equals("4400"))
											{
												AsIf = AsunderCheckInGZBill(@object);
											}
											else
											{
												// As in the Out branch, "0" means no splitter and
												// null is returned.
												if (strDeclType.Equals("0"))
												{
													return null;
												}
												else
												{
													AsIf = AsunderCheckInDefaultBill(@object);
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// Any other class yields null without touching the AsunderBill assembly.
					AsIf = null;
				}
			}
			return AsIf;
		}


		/// <summary>
		/// Every member of this class is static, so an instance carries no state.
		/// </summary>
		public AsunderFactory()
		{
		}
	} //end of class AsunderFactory
} //end of namespace telberix
