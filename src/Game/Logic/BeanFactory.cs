using System;
using System.Collections.Generic;
using Game.Logic;

/// <summary>
/// Registry of the scene's beans, one instance per type. It lives in the global namespace so
/// scenes reach it without a using.
/// </summary>
public class BeanFactory {

    private static IDictionary<Type, object> beans = new Dictionary<Type, object>();

    /// <summary>
    /// A missing bean is made with its parameterless constructor and registered before it is
    /// initialized, so beans that ask for each other while initializing find one instance.
    /// </summary>
    public static T GetBean<T>() {
        object bean;
        if (!beans.TryGetValue(typeof(T), out bean)) {
            bean = Activator.CreateInstance(typeof(T));
            AddBean(typeof(T), bean);
        }
        return (T) bean;
    }

    public static void AddBean(Type type, object bean) {
        beans[type] = bean;
        if (bean is IInitialize) {
            ((IInitialize) bean).Initialize();
        }
    }

    /// <summary>
    /// Called when the scene ends, so each scene starts with fresh beans.
    /// </summary>
    public static void Destroy() {
        foreach (object bean in new List<object>(beans.Values)) {
            if (bean is IDestroy) {
                ((IDestroy) bean).OnDestroy();
            }
        }
        beans.Clear();
    }
}
