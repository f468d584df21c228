using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace StateStore {

    /// <summary>
    /// The store is a simple dictionary
    /// </summary>
    [Serializable]
    public class StateStore {
        /// <summary>
        /// Create an empty store at a given path
        /// </summary>
        public StateStore(string fPath) {
            // Create an empty file
            File.Create(fPath).Close();
            // Must be set before RenewStore, whose Save writes to this path.
            path = fPath;
            RenewStore();
        }

        /// <summary>
        /// Clear the store
        /// </summary>
        public void RenewStore() {
            // Forces Save to write although the path is unchanged.
            Dirty = true;
            store = new Dictionary<string, object>();
            Save();
        }

        /// <summary>
        /// Static factory: create with optional deserialization.
        /// </summary>
        public static StateStore Load(string path, bool autoSave) {
            // Load a saved state
            try {
                if (File.Exists(path)) {
                    IFormatter formatter = new BinaryFormatter();
                    using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                        StateStore ret = (StateStore)formatter.Deserialize(stream);
                        ret.Dirty = false;
                        // The setter calls Save, which writes nothing here because Dirty is false
                        // and the path is the store's own.
                        ret.AutoSave = autoSave;
                        return ret;
                    }
                } else {
                    return new StateStore(path) { AutoSave = autoSave };
                }
            } catch {
                // An unreadable file is kept as path + ".bak" before the new store overwrites it.
                if (File.Exists(path))
                    File.Copy(path, path + ".bak", true);
                // The constructor truncates the file and writes an empty store, so the copy must
                // come first.
                return new StateStore(path) { AutoSave = autoSave };
            }
        }

        /// <summary>
        /// Save/dump a state
        /// </summary>
        public bool Save() {
            return SaveTo(path);
        }

        public bool SaveTo(string dstPath) {
            // Save the store; Dirty tells of the store's own file, so another path is always written
            try {
                if (Dirty || dstPath != path) {
                    IFormatter formatter = new BinaryFormatter();
                    using (Stream stream = new FileStream(dstPath, FileMode.Create, FileAccess.Write, FileShare.None)) {
                        formatter.Serialize(stream, this);
                        if (dstPath == path)
                            Dirty = false;
                    }
                }
                return true;
            } catch {
                // Any failure leaves Dirty as it was, so a later Save to the own path tries again.
                return false;
            }
        }

        // automatic serialization every time something changes:
        public bool AutoSave {
            get { return isAutoSaving; }
            set { isAutoSaving = value; Save(); }
        }

        /// <summary>
        /// Get or set the given key
        /// </summary>
        public object this[String idx] {
            get {
                object val;
                // A missing key and a stored null both give null.
                if (store.TryGetValue(idx, out val))
                    return val;
                else
                    return null;
            }
            set {
                // A value that cannot be serialized makes every later Save return false.
                store[idx] = value;
                Dirty = true;
                if (isAutoSaving)
                    Save();
            }
        }

        /// <summary>
        /// Return the keys in the dictionary
        /// </summary>
        public System.Collections.ICollection Keys { get { return store.Keys; } }

        // The path to the disk:
        private readonly string path;
        // The actual storage:
        private Dictionary<string, object> store;
        /// <summary>
        /// Not serialized, so a loaded store starts clean; only writes to this store's own path
        /// change it.
        /// </summary>
        [NonSerialized]
        private bool Dirty;
        private bool isAutoSaving;

    }

}
