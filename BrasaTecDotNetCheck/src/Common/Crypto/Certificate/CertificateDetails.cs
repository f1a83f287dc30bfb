/*
 * Loads an X.509 certificate from a path into one held field and reports on it in three ways: as a
 * multi-line text dump, as a validity check against the local clock, and as single-value
 * properties. LoadCertificate is the only writer of _myCert. Every other member reads whatever the
 * last successful load left there, and falls back to a message, false or an empty string while it
 * is still null. The short properties all go through IsValid first, so a certificate outside its
 * validity window yields an empty string or, for the common name, the reason text.
 */
using System;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace BrasaTec.Common.Crypto.Certificate
{
	public class CertificateDetails
	{
		/// <summary>
		/// Replaced only when a load succeeds; a later failed load leaves the previous certificate
		/// in place.
		/// </summary>
		private X509Certificate2 _myCert;

		private static bool IsAbsoluteLocalPath(string path)
		{
			if(path == null || path.Length <= 3)
				return false;

			string part = path.Substring(1, 2);
			return String.Equals(part, ":\\", StringComparison.OrdinalIgnoreCase) || String.Equals(part, ":/", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// True for an existing file or directory; a directory gets through here and is rejected
		/// only when the X509Certificate2 constructor throws in LoadCertificate.
		/// </summary>
		private static bool Exists(string path)
		{
			return CheckExistsFile(path) || CheckExistsDirectory(path);
		}

		private static bool CheckExistsFile(string path)
		{
			return !string.IsNullOrEmpty(path) && System.IO.File.Exists(path);
		}

		private static bool CheckExistsDirectory(string path)
		{
			if (string.IsNullOrEmpty(path))
				return false;

			// Constructing DirectoryInfo can throw for a malformed path, which is then reported as
			// not existing.
			try
			{
				System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(path);
				return dir.Exists;
			}
			catch
			{
				return false;
			}
		}
		
		public X509Certificate2 Certificate
		{
			get { return _myCert; }
		}
		
		public bool LoadCertificate(string publicPath)
		{
			if (String.IsNullOrEmpty(publicPath))
				return false;

			if ( !Exists( publicPath ) )
				return false;

			try
			{
				// Any exception from reading or parsing the file is swallowed below, and the
				// method returns false.
				X509Certificate2 loader = new X509Certificate2( publicPath );
				// Test that the certificate is as expected.
				if (loader.GetPublicKey() != null && loader.GetPublicKey().Length >0)
				{
					_myCert = loader;
					String x = GetDetails;
					
					return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}
		
		/// <summary>
		/// Blocks for subject, signature and dates, public key, and issuer are separated by blank
		/// lines. A name line is added only when GetNameInfo returns a non-empty value, so a
		/// certificate without an email name gets no "Email Name:" line. If something throws
		/// outside the inner public key try, the partly built text is dropped and a single message
		/// is returned instead.
		/// </summary>
		public string GetDetails
		{
			get
			{
				if (_myCert == null)
					return "The certificate is not set or the file(s) do not exist.";

				try
				{
					StringBuilder sb = new StringBuilder();
					string CRLF = Environment.NewLine;
					string CRLF2 = CRLF + CRLF;
					string CRLFTAB = CRLF + "    ";

				sb.Append("Subject:");
				sb.Append(CRLFTAB);
				sb.Append(_myCert.SubjectName.Name);

					// The false argument asks for the subject's name; the issuer block below
					// repeats the same four lookups with true.
					string simpleName = _myCert.GetNameInfo(X509NameType.SimpleName, false);
					if (!String.IsNullOrEmpty(simpleName))
					{
						sb.Append(CRLFTAB);
						sb.Append("Simple Name: ");
						sb.Append(simpleName);
					}
					string email = _myCert.GetNameInfo(X509NameType.EmailName, false);
					if (!String.IsNullOrEmpty(email))
					{
						sb.Append(CRLFTAB);
						sb.Append("Email Name: ");
						sb.Append(email);
					}
					string upn = _myCert.GetNameInfo(X509NameType.UpnName, false);
					if (!String.IsNullOrEmpty(upn))
					{
						sb.Append(CRLFTAB);
						sb.Append("UPN Name: ");
						sb.Append(upn);
					}
					string dns = _myCert.GetNameInfo(X509NameType.DnsName, false);
					if (!String.IsNullOrEmpty(dns))
					{
						sb.Append(CRLFTAB);
						sb.Append("DNS Name: ");
						sb.Append(dns);
					}

					sb.Append(CRLF2);
				sb.Append("Signature Algorithm: ");
				sb.Append(_myCert.SignatureAlgorithm.FriendlyName);

					sb.Append(CRLF);
					sb.Append("Not Before: ");
					sb.Append(FormatDate(_myCert.NotBefore));
					sb.Append(CRLF);
					sb.Append("Not After: ");
					sb.Append(FormatDate(_myCert.NotAfter));
					sb.Append(CRLF);
					sb.Append("Public Key: ");


					// Print the description of public key & algorithm
					try
					{
						// A CryptographicException here cuts this line short, leaving "Public Key:
						// " plus whatever was already appended, while the rest of the report still
						// follows.
						System.Security.Cryptography.X509Certificates.PublicKey pubKey =
							_myCert.PublicKey;
						var cipher = pubKey.Oid.FriendlyName;
						sb.Append("Algorithm: ");
						sb.Append(cipher);

						// If reading Key throws NotSupportedException, only the ", Length: n" part
						// is left out; the parameters are still appended.
						try
						{
							var length = pubKey.Key.KeySize;
							var l = length.ToString();

							sb.Append(", Length: ");
							sb.Append(l);
						}
						catch(System.NotSupportedException)
						{
						}

						var encoded = pubKey.EncodedParameters.Format(true);
						sb.Append(", Parameters: ");
						sb.Append(encoded);
					}
					catch (System.Security.Cryptography.CryptographicException)
					{
					}

				sb.Append(CRLF2);
				sb.Append("Issuer:");
				sb.Append(CRLFTAB);
				sb.Append(_myCert.IssuerName.Name);





					simpleName = _myCert.GetNameInfo(X509NameType.SimpleName, true);
					if (!String.IsNullOrEmpty(simpleName))
					{
						sb.Append(CRLFTAB);
						sb.Append("Simple Name: ");
						sb.Append(simpleName);
					}
					email = _myCert.GetNameInfo(X509NameType.EmailName, true);
					if (!String.IsNullOrEmpty(email))
					{
						sb.Append(CRLFTAB);
						sb.Append("Email Name: ");
						sb.Append(email);
					}
					upn = _myCert.GetNameInfo(X509NameType.UpnName, true);
					if (!String.IsNullOrEmpty(upn))
					{
						sb.Append(CRLFTAB);
						sb.Append("UPN Name: ");
						sb.Append(upn);
					}
					dns = _myCert.GetNameInfo(X509NameType.DnsName, true);
					if (!String.IsNullOrEmpty(dns))
					{
						sb.Append(CRLFTAB);
						sb.Append("DNS Name: ");
						sb.Append(dns);
					}
					return sb.ToString();
				}
				catch(System.Security.Cryptography.CryptographicException)
				{
					return "Information could not be extracted for this certificate.";
				}
				catch (Exception ex)
				{
					return "Exception: " + ex.Message;
				}
			}
		}

		/// <summary>
		/// Uses the current culture, so dates in GetDetails follow the machine's regional settings,
		/// with the invariant culture as a fallback if formatting throws.
		/// </summary>
		static string FormatDate(DateTime date)
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			try
			{
				return date.ToString(culture);
			}
			catch
			{
				return date.ToString(CultureInfo.InvariantCulture);
			}
		}

		public void ShowX509Certificate2UI()
		{
			if(_myCert != null)
			{
				X509Certificate2UI.DisplayCertificate(_myCert);
			}
		}

		public bool IsValid
		{
			get
			{
				if(_myCert == null)
					return false;
				// NotBefore and NotAfter are local times, like DateTime.Now. The start is
				// inclusive and the end exclusive, so at exactly NotAfter the certificate already
				// counts as invalid.
				return _myCert.NotBefore <= System.DateTime.Now && DateTime.Now < _myCert.NotAfter;
			}
		}

		/// <summary>
		/// The bounds here mirror IsValid except at the end. When the clock equals NotAfter,
		/// IsValid is false but neither test matches, so the text falls through to "Invalid
		/// Certificate", which is also what a currently valid certificate returns.
		/// </summary>
		public string GetReasonForBeingInvalid
		{
			get
			{
				if (_myCert == null)
					return "Certificate not set.";
				if (_myCert.NotBefore > System.DateTime.Now)
					return "Certificate valid after: " + _myCert.GetEffectiveDateString();
				if (System.DateTime.Now > _myCert.NotAfter)
					return "Certificate has expired.";
				return "Invalid Certificate";
			}
		}

		public string GetExpiry
		{
			get
			{
				return (this.IsValid) ? _myCert.GetExpirationDateString() : "";
			}
		}

		public string GetCommonName
		{
			get
			{
				// When invalid, the reason text is returned in place of the name.
				return (IsValid) ? _myCert.GetNameInfo(X509NameType.SimpleName, false) : GetReasonForBeingInvalid;
			}
		}

		public string GetStrength
		{
			get
			{
				// A 2048-bit key gives "2048 Bits".
				return (IsValid) ? String.Format("{0} Bits", _myCert.PublicKey.Key.KeySize) : string.Empty;
			}
		}

		public string GetSignatureAlgorithm
		{
			get
			{
				return (IsValid) ? _myCert.SignatureAlgorithm.FriendlyName ?? string.Empty : string.Empty;
			}
		}
	}
}
