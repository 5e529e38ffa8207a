using System;
using System.Configuration;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Microsoft.IdentityModel.Tokens;

namespace Api_Web
{
    /// <summary>
    /// Issues and validates the JWT of a logged-in user; key, issuer, audience and lifetime come
    /// from the Web.config appSettings JWT_SECRET_KEY, JWT_ISSUER_TOKEN, JWT_AUDIENCE_TOKEN and
    /// JWT_EXPIRE_MINUTES.
    /// </summary>
    public static class TokenGenerator
    {
        private static SymmetricSecurityKey Key =>
            new SymmetricSecurityKey(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["JWT_SECRET_KEY"]));

        /// <summary>
        /// The token names the user (email), its role and its id, which the rights checks read.
        /// </summary>
        public static string GenerateTokenJwt(string username, string role, int id)
        {
            var expireMinutes = Convert.ToInt32(ConfigurationManager.AppSettings["JWT_EXPIRE_MINUTES"]);
            var token = new JwtSecurityTokenHandler().CreateJwtSecurityToken(
                audience: ConfigurationManager.AppSettings["JWT_AUDIENCE_TOKEN"],
                issuer: ConfigurationManager.AppSettings["JWT_ISSUER_TOKEN"],
                subject: new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, username), new Claim(ClaimTypes.Role, role),
                    new Claim(ClaimTypes.NameIdentifier, id.ToString()) }),
                notBefore: DateTime.UtcNow,
                expires: DateTime.UtcNow.AddMinutes(expireMinutes),
                signingCredentials: new SigningCredentials(Key, SecurityAlgorithms.HmacSha256Signature));
            return new JwtSecurityTokenHandler().WriteToken(token);
        }

        public static ClaimsPrincipal ValidateToken(string token)
        {
            var parameters = new TokenValidationParameters
            {
                ValidAudience = ConfigurationManager.AppSettings["JWT_AUDIENCE_TOKEN"],
                ValidIssuer = ConfigurationManager.AppSettings["JWT_ISSUER_TOKEN"],
                IssuerSigningKey = Key,
                ValidateIssuerSigningKey = true,
                ValidateLifetime = true
            };
            return new JwtSecurityTokenHandler().ValidateToken(token, parameters, out _);
        }
    }
}
