// Base of the models the private server's JSON answers are read into.
public abstract class BaseModel
{
}
