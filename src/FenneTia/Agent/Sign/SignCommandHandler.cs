/*
 * Handles sign commands that arrive over the WebSocket, subscribing itself in the constructor. It
 * validates each command, reloads the certificate store, picks the single certificate whose title
 * matches the signer text, signs the payload data and sends the result back. Failures become error
 * results tagged with a trace id: AgentExceptions are logged as breadcrumbs, and other exceptions
 * are also captured in Sentry. Each result is passed to SendResult and then to OnCommandHandled
 * subscribers.
 */
using FenneTia.Agent.Converter;
using FenneTia.Agent.Exceptions;
using FenneTia.Agent.Infrastructure;
using FenneTia.Agent.Transport.DTO;
using FenneTia.Agent.Transport.DTO.Enums;
using FenneTia.Agent.Transport.DTO.WS;
using Sentry;
using System;
using System.Text.RegularExpressions;

namespace FenneTia.Agent.Sign
{
    public class SignCommandHandler
    {
        private readonly WebSocketHandler _webSocketHandler;
        private readonly KeyStoreLoader _keyStoreLoader;
        private readonly SignService _signService;

        public event EventHandler<ResultDto> OnCommandHandled;

        public SignCommandHandler(WebSocketHandler webSocketHandler, KeyStoreLoader keyStoreLoader, SignService signService)
        {
            _webSocketHandler = webSocketHandler ?? throw new ArgumentNullException(nameof(webSocketHandler));
            _webSocketHandler.OnCommandReceived += HandleSignCommand;
            _keyStoreLoader = keyStoreLoader ?? throw new ArgumentNullException(nameof(keyStoreLoader));
            _signService = signService ?? throw new ArgumentNullException(nameof(signService));
        }

        /// <summary>
        /// async void because it is an event handler, so the code that raises the event does not
        /// wait for signing or sending.
        /// </summary>
        public async void HandleSignCommand(object sender, CommandDto command)
        {
            SentrySdk.AddBreadcrumb($"Received sign command {command.Uuid}", "SignHandler", null, null, BreadcrumbLevel.Debug);

            ResultDto result;
            try
            {
                CheckSignCommandValidity(command);

                // The store is reloaded for every command, so certificates added since startup can
                // be found.
                var certList = _keyStoreLoader.ReloadStore();
                var signerRegex = BuildRegex(command.Payload.Signer);
                // The pattern may match anywhere in the title, so matching text in the serial,
                // name or tax-id part is enough.
                var certToSignWith = certList.FindAll(certBundle => signerRegex.IsMatch(certBundle.Title));

                // Both zero matches and several matches are errors, because signing needs exactly
                // one certificate.
                if (certToSignWith.Count == 0)
                {
                    throw new AgentException(AgentSignErrorCode.CertificateNotFound, $"No certificate found for signer {command.Payload.Signer}");
                }
                if (certToSignWith.Count > 1)
                {
                    throw new AgentException(AgentSignErrorCode.MoreThanOneCertificate, $"Multiple certificates found for signer {command.Payload.Signer}");
                }

                // The last argument is true only when the command's sign type is DETACHED.
                var signature = _signService.Sign(certToSignWith[0], command.Payload.DataToSign, AgentSignType.DETACHED.Equals(command.Payload.AgentSignType));

                result = ResultDtoConverter.ConvertSuccess(command.Uuid, signature);
            }
            catch (AgentException agentEx)
            {
                var errorTraceId = TraceIdGenerator.Gen();
                SentrySdk.AddBreadcrumb($"AgentException ({errorTraceId}): {agentEx.Message}", "SignHandler", null, null, BreadcrumbLevel.Info);
                result = ResultDtoConverter.ConvertError(command.Uuid, agentEx, errorTraceId);
            }
            catch (Exception ex)
            {
                var errorTraceId = TraceIdGenerator.Gen();
                SentrySdk.AddBreadcrumb($"Unhandled Exception ({errorTraceId}): {ex.Message}", "SignHandler", null, null, BreadcrumbLevel.Error);
                SentrySdk.CaptureException(ex);
                result = ResultDtoConverter.ConvertUnknownError(command.Uuid, ex, errorTraceId);
            }

            if (result != null)
            {
                SentrySdk.AddBreadcrumb($"Sign command {command.Uuid} success", "SignHandler", null, null, BreadcrumbLevel.Info);
                // The result is sent before OnCommandHandled subscribers run.
                await _webSocketHandler.SendResult(result);
                OnCommandHandled?.Invoke(this, result);
            }
        }

        /// <summary>
        /// Checks run in order: command present, module "sign", request type "SIGN_DATA", payload
        /// present. The first failure throws BadRequest.
        /// </summary>
        internal void CheckSignCommandValidity(CommandDto command)
        {
            if (command == null)
            {
                throw new AgentException(AgentSignErrorCode.BadRequest, $"{nameof(CommandDto)} is null");
            }
            if (command.AgentModule != "sign")
            {
                throw new AgentException(AgentSignErrorCode.BadRequest, $"agentModule is {command.AgentModule}, it is not implemented");
            }
            if (command.RequestType != "SIGN_DATA")
            {
                throw new AgentException(AgentSignErrorCode.BadRequest, $"requestType {command.RequestType} is not implemented");
            }
            if (command.Payload == null)
            {
                throw new AgentException(AgentSignErrorCode.BadRequest, $"payload is null");
            }
        }

        /// <summary>
        /// Builds a case-insensitive pattern from the signer's words, with any whitespace allowed
        /// between them. For example, " Surname  Given " becomes Surname\s+Given, which matches
        /// "Surname Given" anywhere in a title. Words are escaped so regex characters match
        /// literally. A blank signer gives an empty pattern that matches every title.
        /// </summary>
        internal Regex BuildRegex(string signer)
        {
            var parts = signer.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var conv = string.Join("\\s+", Array.ConvertAll(parts, Regex.Escape));
            return new Regex(conv, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
        }
    }
}
