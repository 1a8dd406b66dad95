/*
 * Publishes typed messages between processes and delivers them to subscribers. Notify wraps a
 * message and its type's full name in a MessageContainer, serializes it to BSON, hands it to local
 * subscribers and then passes the bytes to the subclass's SendMessage. Bytes arriving from the
 * transport come back through HandleMessage(byte[]). That method parses the BSON, drops messages
 * whose embedded $type is not a subscribed type or derived from one, rebuilds the container and
 * dispatches it. Subscriptions are keyed by type full name in one locked store, and every handler
 * runs on a thread pool thread, so handlers can run concurrently and in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Fenvato.MessageExchange
{
    public abstract class MessageBus
    {
        /// <summary>
        /// Shared by Subscribe, the local Notify path and incoming messages; entries are only ever
        /// added, never removed.
        /// </summary>
        private readonly SubscriptionStorage subscriptions = new SubscriptionStorage();
        /// <summary>
        /// Used by ResolveMessageType to turn a $type string into a Type; static, so every bus
        /// shares the one binder.
        /// </summary>
        private static readonly DefaultSerializationBinder typeBinder = new DefaultSerializationBinder();

        private class SubscriptionList : List<Action<object>>
        {

        }

        /// <summary>
        /// Holds two maps under one lock: handler lists by type full name, and the Type recorded
        /// for each name subscribed through the Type indexer. A name reached only through the
        /// string indexer gets a list but no Type entry, and TryGetType then reports it as not
        /// subscribed.
        /// </summary>
        private class SubscriptionStorage
        {
            private readonly object locky = new object();
            private readonly IDictionary<string, SubscriptionList> lists = new Dictionary<string, SubscriptionList>();
            private readonly IDictionary<string, Type> types = new Dictionary<string, Type>();
            // Specify an IDictionary<Type, Action<object>>, but look them up as IDictionary<string, Action<object>>

            /// <summary>
            /// Gets or creates
            /// </summary>
            public SubscriptionList this[string typeFullName]
            {
                get
                {
                    lock (locky)
                    {
                        SubscriptionList existing;
                        // A missing name creates an empty list rather than returning null, so
                        // HandleMessage always gets a list even for type names nobody subscribed
                        // to.
                        if (!lists.TryGetValue(typeFullName, out existing))
                        {
                            existing = new SubscriptionList();
                            lists.Add(typeFullName, existing);
                        }

                        return existing;
                    }

                }
            }

            public SubscriptionList this[Type type]
            {
                get
                {
                    lock (locky)
                    {
                        // Recording the Type here is what lets IsSubscribedMessage later compare
                        // an incoming $type against it; the list itself is fetched through the
                        // string indexer, which takes the lock again.
                        types[type.FullName] = type;
                    }
                    return this[type.FullName];
                }
            }

            public bool TryGetType(string typeFullName, out Type type)
            {
                lock (locky)
                {
                    return types.TryGetValue(typeFullName, out type);
                }
            }

        }

        /// <summary>
        /// Override and send the specifed byte[] to the other process. Usually calls call MessageBus.HandleMessage when receiving.
        /// </summary>
        protected abstract void SendMessage(byte[] data);

        // Potential black hole -- Never unsubscribes!
        public void Subscribe<TMessage>(Action<TMessage> handler) where TMessage : class
        {
            var list = subscriptions[typeof(TMessage)];
            // Each list is locked on its own while it changes, and HandleMessage copies it under
            // the same lock, so handlers can be added while a dispatch is running.
            lock (list)
            {
                // The cast relies on the container's Message being a TMessage or a subtype when it
                // is delivered under this type's name.
                list.Add(msg => handler((TMessage)msg));
            }
        }

        public void Notify<TMessage>(TMessage message) where TMessage : class
        {
            // Uses the static type argument, not message.GetType(), so a subtype passed as
            // TMessage still reaches the subscribers of TMessage.
            Notify(message, typeof(TMessage));
        }

        public void Notify(object message, Type messageType)
        {
            var container = new MessageContainer()
            {
                TypeName = messageType.FullName,
                Message = message
            };
            byte[] data;

            // The Message property's TypeNameHandling.All writes the runtime type into the BSON as
            // $type, so the receiving side can rebuild the concrete object.
            using (var ms = new MemoryStream())
            {
                var writer = new BsonDataWriter(ms);
                new JsonSerializer().Serialize(writer, container);
                data = ms.ToArray();
            }

            // Local subscribers receive this same container object, and they are queued before the
            // bytes go out through SendMessage.
            HandleMessage(container);
            SendMessage(data);
        }

        protected void HandleMessage(byte[] data)
        {
            JObject root;
            using (var ms = new MemoryStream(data))
            {
                var reader = new BsonDataReader(ms);
                // Empty data yields no token and is dropped without any error.
                if (!reader.Read()) return;
                root = JToken.ReadFrom(reader) as JObject;
            }
            // Any root that is not a document is dropped.
            if (root == null) return;

            var typeName = root.Value<string>("TypeName");
            var message = root["Message"];
            // The check runs on the raw JSON before any object is built, so no type named in $type
            // is created unless it fits a subscription.
            if (!IsSubscribedMessage(typeName, message)) return;

            // Only TypeName and Message are copied into a fresh object, so other properties in the
            // received document never reach deserialization.
            var normalized = new JObject { { "TypeName", typeName } };
            if (message != null)
            {
                normalized.Add("Message", message);
            }

            // Because Message is declared as object, Json.NET builds the $type type when one is
            // present; otherwise the value comes back as a JSON token or primitive.
            var container = normalized.ToObject<MessageContainer>(new JsonSerializer());
            if (container == null) return;

            HandleMessage(container);
        }

        private bool IsSubscribedMessage(string typeName, JToken message)
        {
            // Only a JSON object can carry $type; strings, numbers, arrays, null and objects
            // without $type skip the check and are accepted.
            var typeToken = (message as JObject)?["$type"];
            if (typeToken == null) return true;

            Type subscribedType;
            // A message is rejected when $type is not a string, when TypeName is missing, or when
            // nobody subscribed to TypeName through a Type.
            if (typeToken.Type != JTokenType.String || typeName == null || !subscriptions.TryGetType(typeName, out subscribedType))
            {
                return false;
            }

            var messageType = ResolveMessageType((string)typeToken);
            // Example: TypeName names a subscribed base type and $type names a class derived from
            // it; the derived class is assignable, so the message passes.
            return messageType != null && subscribedType.IsAssignableFrom(messageType);
        }

        /// <summary>
        /// Splits an assembly-qualified name at the first comma outside square brackets, so commas
        /// inside generic argument lists stay with the type name. Example: for "A.List`1[[B.C,
        /// Lib]], Asm" the inner comma sits at depth 2 and the last one at depth 0, which gives
        /// type "A.List`1[[B.C, Lib]]" and assembly "Asm".
        /// </summary>
        private static Type ResolveMessageType(string qualifiedTypeName)
        {
            var depth = 0;
            for (var i = 0; i < qualifiedTypeName.Length; i++)
            {
                var c = qualifiedTypeName[i];
                if (c == '[') depth++;
                else if (c == ']') depth--;
                else if (c == ',' && depth == 0)
                {
                    // BindToType takes the assembly name first and the type name second;
                    // everything after the comma, including any version or culture parts, is
                    // passed as the assembly name.
                    return typeBinder.BindToType(qualifiedTypeName.Substring(i + 1).Trim(), qualifiedTypeName.Substring(0, i).Trim());
                }
            }
            // With no top-level comma, the whole string is bound as a type name with no assembly.
            return typeBinder.BindToType(null, qualifiedTypeName.Trim());
        }

        /// <summary>
        /// Selects handlers by TypeName only; a locally notified message never goes through the
        /// $type check.
        /// </summary>
        private void HandleMessage(MessageContainer messageContainer)
        {
            var list = subscriptions[messageContainer.TypeName];
            Action<object>[] handlers;
            lock (list)
            {
                // Handlers are copied under the lock, so a Subscribe during dispatch does not
                // change the array being walked.
                handlers = list.ToArray();
            }
            foreach (var handler1 in handlers)
            {
                // Copied into a local so each queued lambda captures its own handler.
                var handler = handler1;
                // Each handler is queued separately, so the caller returns before any handler runs
                // and the order of execution is not fixed.
                ThreadPool.QueueUserWorkItem(obj => handler(messageContainer.Message));

            }
        }
    }
}
