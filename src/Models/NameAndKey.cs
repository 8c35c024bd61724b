/*
 * A plain pair of a key string and a display name with nothing computed; both stay null until set.
 */
namespace ScadFont.Models
{
    public class NameAndKey
    {
        private string _key;
        private string _name;

        public NameAndKey()
        {

        }
        public NameAndKey(string strKey, string strName)
        {
            this.Key = strKey;
            this.Name = strName;
        }

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
        public string Name
        {
            get { return _name; }
            set { this._name = value; }
        }
    }
}
