/*
 * Reflection helpers: read an attribute, list instance fields or properties, dump an object's
 * fields as text, read a field by name, set properties (including dotted paths), and copy field
 * values into a new instance. The setters log failures instead of throwing them.
 */
using System;
using System.Reflection;
using jalriNor.Devs;

namespace jalriNor.Cs
{
	public class ClassHelper
	{
		public static T GetAttribute<T>(MemberInfo memberInfo) where T : Attribute {
			return (T) Attribute.GetCustomAttribute(memberInfo, typeof(T));

		}

		/// <summary>
		/// For a type Point with fields x=1 and y=2, this returns "[Point\n    x:1\n    y:2\n]". A
		/// null input returns null.
		/// </summary>
		public static string ToString<T>(T t) {
			if (t == null) {

				return null;
			}
			string info = "[";
			string className = t.GetType().Name;
			info += className + "\n";
			FieldInfo[] fieldInfos =	GetFields(t);
			foreach(var fieldInfo in fieldInfos) {
				string formatStr = "    " + fieldInfo.Name + ":{0}\n";
				info += string.Format (formatStr ,fieldInfo.GetValue(t));
				
				
			}
			info += "]";
			return info;
		}

		public static object GetValue<T>(T t, String fieldName) {
			if (t == null || string.IsNullOrEmpty(fieldName)) {
				return null;
			}
			FieldInfo[] fieldInfos =	GetFields(t);
			foreach(var fieldInfo in fieldInfos) {
				if(fieldInfo.Name.Equals(fieldName)) {
					return fieldInfo.GetValue(t);
				}
			}
				
			return null;
			
		}

		/// <summary>
		/// Uses the runtime type and includes public and non-public instance fields, but the
		/// private fields of base classes are not returned.
		/// </summary>
		public static FieldInfo[] GetFields<T>(T t) {
			return t.GetType ().GetFields (BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		}

		/// <summary>
		/// Needs a public parameterless constructor, because Activator.CreateInstance builds the
		/// sample instance.
		/// </summary>
		public static FieldInfo[] GetFields<T>() {
			T t = (T)Activator.CreateInstance(typeof(T));
			return GetFields<T> (t);
		}

		public static PropertyInfo[] GetProperties<T>(T t) {
			return t.GetType ().GetProperties (BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		}

		public static PropertyInfo[] GetProperties<T>() {
			T t = (T)Activator.CreateInstance(typeof(T));
			return GetProperties<T> (t);
		}

		/// <summary>
		/// Looks the property up on the static type T, not the runtime type, and only finds public
		/// properties.
		/// </summary>
		public static void SetProperty<T>(T obj, String propertyName, object value ) {

			try{
				
				Type type = typeof(T);
				
				PropertyInfo p = type.GetProperty(propertyName);
				p.SetValue (obj, value, null);
				
				
			}catch(Exception e){

				Logger.E (e.ToString ());

			}
			
		}


		public static void SetProperty(String typeName, object obj, String propertyName, object value ) {

			try{
				// "A.B.C" becomes "A.B.C, A.B", so the assembly name is taken to be the type name
				// without its last part. A name with no dot is passed on unchanged.
				string name = typeName.LastIndexOf(".") >0 ? typeName + ", " + typeName.Substring (0,typeName .LastIndexOf(".") ) : typeName;
				Type type = Type.GetType (name);
				Logger.D ("name:" + name);
				// For "Pos.x", this reads Pos, sets x on it recursively, and then writes Pos back.
				// Writing back is what keeps the change when Pos is a struct, since GetValue
				// returns a boxed copy.
				if(propertyName.Contains(".")) {
					int index = propertyName.IndexOf(".");
					
					string propertyName1 = propertyName.Substring (0 , index);
					
					string propertyName2 = propertyName.Substring (index + 1,propertyName.Length - 1 - index);
					PropertyInfo p = type. GetProperty(propertyName1);
					object value1 = p.GetValue (obj,null);
					SetProperty(p.PropertyType.FullName , value1 , propertyName2 , value);
					p.SetValue (obj, value1, null);
					
				}else{
					
					PropertyInfo p = type. GetProperty(propertyName);
					p.SetValue (obj, value, null);
				}
				
				
			}catch(Exception e){



				Logger.E (e.ToString ());
				
				
			}
			
		}

		public static void SetProperty(Type type, object obj, String propertyName, object value ) {
			try{
				PropertyInfo p = type. GetProperty(propertyName);
				p.SetValue (obj, value, null);
			} catch(Exception e){

				Logger.E (e.ToString ());

			}
			
		}

		/// <summary>
		/// Copies each field value into a new instance made through the parameterless constructor;
		/// fields of reference type end up shared by both objects.
		/// </summary>
		public static T DeepClone<T>(T t) {
			FieldInfo[] fieldInfos = t.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			T newT = (T)Activator.CreateInstance(typeof(T));
			for(int i=0;i<fieldInfos.Length;i++){
				FieldInfo  fieldInfo = fieldInfos[i];
				object value = fieldInfo.GetValue(t);
				
				fieldInfo.SetValue(newT, value);
			}
			return newT;
		}
	}
}
