using System.Web.Helpers;
using ClassLibrary.Service.UserAccessModule.Models;

namespace ClassLibrary.Service.UserAccessModule;

public class UserAccessService
{
    public UserAccessDataVM GetUserAccess(UserAccessSearchFormVM model)
    {
        string keyword = (model.Keyword ?? "").ToLower();
        using var db = new DatabaseContext();
        return new() { Keyword = model.Keyword, Users = db.Users.Where(u => (u.Email + " " + u.Name).ToLower().Contains(keyword)).OrderBy(u => u.Name).ToList() };
    }

    public int CreateNewUserAccess(UserAccessCreateVM model) => Save(model);

    public UserAccessEditVM LoadEditForm(int id) => Load<UserAccessEditVM>(id);

    public void EditUserAccess(UserAccessEditVM model) => Save(model);

    public UserAccessDetailVM LoadDetailForm(int id) => Load<UserAccessDetailVM>(id);

    public void DeleteUserAccess(UserAccessDetailVM model)
    {
        using var db = new DatabaseContext();
        var user = db.Users.Find(model.UserId);
        user.IsActive = false;
        if (!LoadDetailForm(model.UserId).HasPayments)
        {
            db.Users.Remove(user);
        }
        db.SaveChanges();
    }

    private static T Load<T>(int id) where T : UserAccessDetailVM, new()
    {
        using var db = new DatabaseContext();
        return db.Users.Where(u => u.UserId == id).Select(u => new T { UserId = id, Email = u.Email, Name = u.Name, IsActive = u.IsActive, Modules = u.UserModules.Select(m => m.Module).OrderBy(m => m).ToList(),
            HasPayments = db.Payments.Any(p => p.UserId == id) || db.PaymentCancellations.Any(p => p.UserId == id) }).Single();
    }

    private static int Save(UserAccessDetailVM model)
    {
        using var db = new DatabaseContext();
        var user = db.Users.Include(u => u.UserModules).SingleOrDefault(u => u.UserId == model.UserId) ?? db.Users.Add(new User { Email = model.Email }).Entity;
        user.Name = model.Name;
        user.IsActive = model.IsActive;
        if (!string.IsNullOrEmpty(model.Password))
        {
            user.Password = Crypto.HashPassword(model.Password);
        }
        user.UserModules = model.Modules.Append(ModuleEnum.DEFAULT).Distinct().Select(m => new UserModule { Module = m }).ToList();
        db.SaveChanges();
        return user.UserId;
    }
}
