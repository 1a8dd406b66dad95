/*
 * Sends requests to uAPI SOAP services over HTTPS with Basic authentication, then closes the WCF
 * client. Call and CallAsync follow one path. CreateClient builds a transport-secured binding and
 * an endpoint from the settings, and a caller-supplied constructor turns them into a client.
 * MakeAuthenticatedCall then attaches the Authorization header inside an operation context and
 * invokes the service method. Cleanup closes the client, or aborts it if closing fails. The
 * settings manager is the only state, and each call reads its endpoint and credentials again.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Uapi.Interfaces;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Fenvato.Core;
using Fenvato.Core.Helpers;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Uapi.HotelService;

namespace Fenvato.Uapi.Helpers
{
    /// <inheritdoc />
    public class ClientHelper : IClientHelper
    {
        /// <summary>
        /// Name given to every binding built by CreateClient.
        /// </summary>
        private const string UApiBindingName = "uAPIBinding";

        private readonly ISettingsManager settingsManager;

        /// <summary>Конструктор клиента для совершения вызовов к сервисам Fenvato.</summary>
        /// <param name="settingsManager">Настройки клиента: url сервисов, реквизиты доступа, etc.</param>
        public ClientHelper(ISettingsManager settingsManager)
        {
            this.settingsManager = settingsManager;
        }

        /// <inheritdoc />
        public TResponse Call<TClient, TRequest, TResponse>(
            Func<Binding, EndpointAddress, TClient> clientConstructorFunc,
            TRequest request)
            where TClient : IFenvatoClient<TRequest, TResponse>, IDisposable, ICommunicationObject, new()
            where TRequest : BaseReq, new()
            where TResponse : BaseRsp, new()
        {
            Guard.ArgumentNull(request, nameof(request));

            using (var client = CreateClient(clientConstructorFunc))
            {
                try
                {
                    // The service call runs through MakeAuthenticatedCall so that the Basic
                    // credentials ride on this client's channel.
                    return MakeAuthenticatedCall(() => client.service(request), client.InnerChannel);
                }
                catch (Exception)
                {
                    // Any failure, including a fault from the service, becomes a null response, so
                    // callers must check for null.
                    return null;
                }
                finally
                {
                    // Cleanup runs before the using block disposes the client, so Close or Abort
                    // is tried first.
                    Cleanup(client);
                }
            }
        }

        /// <inheritdoc />
        public async Task<TResponse> CallAsync<TClient, TRequest, TResponse>(
            Func<Binding, EndpointAddress, TClient> proxyCreator,
            TRequest request,
            CancellationToken cancellationToken)
            where TClient : IFenvatoClient<TRequest, TResponse>, IDisposable, ICommunicationObject, new()
            where TRequest : BaseReq, new()
            where TResponse : BaseRsp, new()
        {
            Guard.ArgumentNull(request, nameof(request));

            // The client is not wrapped in using here, so the finally block is its only release.
            var client = CreateClient(proxyCreator);

            try
            {
                // Awaiting inside the try lets failures of the asynchronous call reach the catch
                // blocks below.
                return await MakeAuthenticatedCall(() => client.serviceAsync(request, cancellationToken), client.InnerChannel).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown unchanged so callers see it and not a null result.
                throw;
            }
            catch (Exception e)
            {
              
                // The exact runtime type is compared, so only hotel availability searches surface
                // errors as UapiException; a subclass of that request would still get null.
                if (request.GetType() == typeof(HotelSearchAvailabilityReq))
                {
                    throw new UapiException(e.Message, e);
                }

                return null;
            }
            finally
            {
                Cleanup(client);
            }
        }

        /// <summary>Закрыть клиент и высвободить занятые ресурсы.</summary>
        /// <typeparam name="TClient">Клиент для вызова сервисов Fenvato.</typeparam>
        /// <param name="clientProxy">Прокси для вызова сервисов Fenvato.</param>
        private static void Cleanup<TClient>(TClient clientProxy)
            where TClient : IDisposable, ICommunicationObject, new()
        {
            // Guards reference-type clients that the constructor function returned as null.
            if (clientProxy == null)
            {
                return;
            }

            // Close can throw on a faulted channel or a timeout; Abort then tears the channel down
            // without the graceful handshake.
            try
            {
                clientProxy.Close();
            }
            catch (FaultException)
            {
                clientProxy.Abort();
            }
            catch (CommunicationException)
            {
                clientProxy.Abort();
            }
            catch (TimeoutException)
            {
                clientProxy.Abort();
            }
        }

        /// <summary>Создать клиент.</summary>
        /// <typeparam name="TClient">Клиент для вызова сервисов Fenvato.</typeparam>
        /// <param name="clientConstructor">Метод создающий клиент.</param>
        private TClient CreateClient<TClient>(Func<Binding, EndpointAddress, TClient> clientConstructor)
          where TClient : IDisposable, ICommunicationObject, new()
        {
            // Transport mode means HTTPS. The receive timeout is two minutes, and responses up to
            // 104857600 bytes (100 × 1024 × 1024, i.e. 100 MiB) are accepted.
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
            {
                Name = UApiBindingName,
                ReceiveTimeout = TimeSpan.FromMinutes(2),
                MaxReceivedMessageSize = 104857600L
            };

            var clientAddress = new EndpointAddress(settingsManager.UapiClientSettings.Endpoint);

            return clientConstructor.Invoke(binding, clientAddress);
        }

        /// <summary>Выполнить вызов прокси с аутентификацией.</summary>
        /// <typeparam name="TResponse">Тип ответа</typeparam>
        /// <param name="callFunc">Вызывающий метод.</param>
        /// <param name="clientChannel">Канал прокси.</param>
        /// <returns>Ответ callFunc.</returns>
        private TResponse MakeAuthenticatedCall<TResponse>(Func<TResponse> callFunc, IClientChannel clientChannel) where TResponse : class
        {
            // The context is bound to the proxy's channel so that headers set on it apply to the
            // message sent through that channel.
            var context = new OperationContext(clientChannel);

            using (var scope = new OperationContextScope(context))
            {
                // An HTTP request property may already be attached; it is reused so other headers
                // on it survive. The Authorization header then gets "Basic " plus Base64 of ASCII
                // "login:password", e.g. login "a" and password "b" give "a:b", which encodes to
                // "YTpi".
                if (!context.OutgoingMessageProperties.TryGetValue(HttpRequestMessageProperty.Name, out var requestMessageProperty))
                {
                    requestMessageProperty = new HttpRequestMessageProperty();
                    context.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, requestMessageProperty);
                }

                ((HttpRequestMessageProperty)requestMessageProperty).Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(settingsManager.UapiClientSettings.Login + ":" + settingsManager.UapiClientSettings.Password));

                // The call must run while the scope is open, because the scope is what makes this
                // context current.
                return callFunc.Invoke();
            }
        }
    }
}
