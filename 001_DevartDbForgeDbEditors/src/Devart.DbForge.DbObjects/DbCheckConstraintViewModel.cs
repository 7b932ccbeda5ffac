/*
 * Exposes a check constraint's condition text to the editor. Reads return an empty string while no
 * object is bound. Writes go straight to the underlying constraint and raise a change
 * notification.
 */
using Devart.DbForge;

namespace Devart.DbForge.DbObjects
{
    public class DbCheckConstraintViewModel : DbConstraintViewModel
    {
        public string Condition
        {
            get
            {
                if (DbObject != null)
                    return this.CheckConstraint.Condition;

                return string.Empty;
            }
            set
            {
                // Returning early on an equal value keeps OnPropertyChanged from firing when
                // nothing changed.
                if (this.Condition == value)
                    return;

                this.CheckConstraint.Condition = value;
                OnPropertyChanged("Condition");
            }
        }

        protected DbCheckConstraint CheckConstraint
        {
            get
            {
                return (DbCheckConstraint)DbObject;
            }
        }
    }
}
