/*
 * Base data class for the models that derive from it, giving each a Token, Platform, an Error flag
 * with ErrorMessage and shared fields such as Id and UserName.
 */
namespace VELRILIO.ObleBex.Models
{
    public class BaseModel
    {
        public string Token { get; set; }
        public string Platform { get; set; }
        public bool Error { get; set; }
        public string ErrorMessage { get; set; }

        public string Name { get; set; }
        public string NoPengenalan { get; set; }
        public string UserName { get; set; }
        public int Id { get; set; }
        public string Catatan { get; set; }
        public string Negara { get; set; }
        public string HOD { get; set; }
    }
}
