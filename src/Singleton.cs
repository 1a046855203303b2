/*
 * Gives each subclass type T one live component instance, reached through the static Instance. The
 * first read of Instance with none registered builds a GameObject named after T under a shared
 * "Singletons" root. The new component's Awake then registers itself, keeps its object across
 * scene loads and calls Initialize. A later duplicate destroys its own GameObject in Awake, and
 * OnDestroy clears the static only when the current instance is the one being destroyed.
 */
using UnityEngine;
using System;

public class Singleton<T> : MonoBehaviour where T : class
{
        #region Fields

        private static T _instance;

        #endregion

        #region Public propertyes

        /// <summary>
        /// Instance of a class.
        /// </summary>
        public static T Instance
        {
            get
            {
                // Relies on Awake running when CreateObject adds the component, since CreateObject
                // itself never assigns _instance.
                if (_instance == null)
                {
                    CreateObject();
                }

                return _instance;
            }

            private set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// Is an instance created.
        /// </summary>
        public static bool IsInstance
        {
            get
            {
                return (_instance != null);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Use Awake only for initialize singeltone.
        /// </summary>
        protected virtual void Awake()
        {
            if (_instance != null)
            {
                // The whole GameObject is destroyed, not just this component, so any other
                // components on a duplicate's object go with it.
                Destroy(this.gameObject);
            }
            else
            {
                DontDestroyOnLoad(this.gameObject);
                _instance = this as T;
                Initialize();
            }
        }

        protected virtual void Start()
        {

        }

        protected virtual void OnDestroy()
        {
            if (_instance == (this as T))
            {
                _instance = null;
            }
        }

        /// <summary>
        /// Use this and only this method for initialize instance.
        /// </summary>
        protected virtual void Initialize()
        {

        }

        /// <summary>
        /// Create an instance.
        /// </summary>
        private static void CreateObject()
        {
            GameObject parentObject = GameObject.Find("Singletons");

            if (parentObject == null)
            {
                parentObject = new GameObject("Singletons");
                DontDestroyOnLoad(parentObject);
            }

            Type classType = typeof(T);
            GameObject singletonContainer = new GameObject(classType.Name, classType);
            singletonContainer.transform.parent = parentObject.transform;
        }

        #endregion
    }
