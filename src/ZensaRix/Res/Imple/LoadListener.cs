/*
 * Binds a callback to a method found by reflection on a target, holding the target only through a
 * WeakReference so the listener does not keep it alive. Both constructors check their inputs and
 * then call Init. Init accepts the method only if CheckParam, which subclasses can override,
 * returns true. Otherwise the listener stays unbound and Invoke does nothing.
 */
using System;
using UnityEngine;
using ZensaRix.Util;
using Object = UnityEngine.Object;
using System.Reflection;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
	public abstract class LoadListener
	{
		private WeakReference weakRef;
		private MethodInfo method;
		public LoadListener (object target, string methodName){
			if (target == null) {
				Logger.LogWarning ("target is null");
				return;
			}

			if (methodName == null || methodName == string.Empty) {
				Logger.LogWarning ("method name is null");
				return;
			}

			// Searches public and non-public, instance and static methods; GetMethod throws an
			// AmbiguousMatchException if the name is overloaded.
			MethodInfo info = target.GetType ().GetMethod (methodName , BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);

			if (info == null) {
				Logger.LogWarning ("class [" 
				+ target.GetType () 
				+  "] no method [" 
				+ methodName
				+ "]");
				return;
			}

			Init (target, info);
		}

		public LoadListener (object target, MethodInfo method){
			if (target == null) {
				Logger.LogWarning ("target is null");
				return;
			}

			if (method == null) {
				Logger.LogWarning ("method is null");
				return;
			}

			Init (target, method);
		}

		internal virtual void Invoke (params object[] args){
			// Returns silently when construction failed or the target has been garbage-collected.
			if (weakRef == null || weakRef.Target == null) {
				return;
			}

			method.Invoke(weakRef.Target, args);
		}

		protected void Init(object target, MethodInfo info){
			bool isCorrect = CheckParam (info);
			if (isCorrect) {
				this.method = info;
				this.weakRef = new WeakReference(target);
			}
		}

		protected virtual bool CheckParam(MethodInfo info){
			return true;
		}
	}
}
