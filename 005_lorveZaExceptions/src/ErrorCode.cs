/*
 * Ties exception classes to integer error codes in both directions. Classes opt in with
 * ErrorCodeAttribute, and LorveZaExceptionHelper's static constructor scans the assembly once to
 * fill two dictionaries before any lookup runs. GetErrorCode turns a type into its code, and
 * GetException turns a code and message back into a new exception instance, as when rebuilding an
 * error received as a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace lorveZa.Exceptions
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ErrorCodeAttribute : Attribute
    {
        private readonly int _code;

        public ErrorCodeAttribute(int code)
        {
            _code = code;
        }

        public int Code
        {
            get { return _code; }
        }
    }

    public class ErrorCodes
    {
        /// <summary>
        /// Codes should be unique among tagged classes, because when two share one, the
        /// code-to-type lookup keeps whichever class the scan met first.
        /// </summary>
        public const int DownloadLimitExceeded = 2001;
    }

    public class LorveZaExceptionHelper
    {
        private static readonly IDictionary<int, Type> _errorCodeToExceptionMapping;
        private static readonly IDictionary<Type, int> _exceptionToErrorCodeMapping;

        /// <summary>
        /// Both dictionaries are created before CreateMapping fills them, and the runtime runs this
        /// once, before the first use of either lookup.
        /// </summary>
        static LorveZaExceptionHelper()
        {
            _errorCodeToExceptionMapping = new Dictionary<int, Type>();
            _exceptionToErrorCodeMapping = new Dictionary<Type, int>();

            CreateMapping();
        }

        public static int GetErrorCode(Type type)
        {
            // Types without a registered code, including LorveZaException itself, give -1.
            return _exceptionToErrorCodeMapping.ContainsKey(type) ? _exceptionToErrorCodeMapping[type] : -1;
        }

        public static LorveZaException GetException(int errorCode, string message)
        {
            // Unknown codes give null rather than throwing; for example, 2001 with "quota hit"
            // yields a DownloadLimitExceededException carrying that message, while 9999 yields
            // null.
            return _errorCodeToExceptionMapping.ContainsKey(errorCode) ? CreateExceptionInstance(_errorCodeToExceptionMapping[errorCode], message) : null;
        }

        private static LorveZaException CreateExceptionInstance(Type type, string message)
        {
            // Activator needs a public constructor taking one string on the mapped type, or this
            // call throws.
            return (LorveZaException) Activator.CreateInstance(type, message);
        }

        private static void CreateMapping()
        {
            // Scans only this assembly, and only types whose immediate base is LorveZaException;
            // deeper subclasses are skipped.
            Assembly
                .GetExecutingAssembly()
                .GetTypes()
                .Where(type => type.BaseType == typeof (LorveZaException))
                .ToList()
                .ForEach(type =>
                         {
                             // With inherit false, the attribute counts only when it is declared
                             // on the class itself.
                             var errorCodeAttribute = type.GetCustomAttribute<ErrorCodeAttribute>(false);

                             if (errorCodeAttribute != null)
                             {
                                 if (!_exceptionToErrorCodeMapping.ContainsKey(type))
                                 {
                                     _exceptionToErrorCodeMapping.Add(type, errorCodeAttribute.Code);
                                 }

                                 // On a duplicate code, the later class still gets its own
                                 // type-to-code entry, but the code keeps pointing at the first
                                 // class.
                                 if (!_errorCodeToExceptionMapping.ContainsKey(errorCodeAttribute.Code))
                                 {
                                     _errorCodeToExceptionMapping.Add(errorCodeAttribute.Code, type);
                                 }
                             }
                         });
        }
    }
}
