-- T-SQL functions and operators that PostgreSQL hosts itself, for the SQL Server stand-in
-- (applied by the stand-in at its start; idempotent; schema dbo).
create schema if not exists dbo;
create or replace function dbo.getdate() returns timestamp language sql stable as 'select localtimestamp';
create or replace function dbo.isnull(a anycompatible, b anycompatible) returns anycompatible language sql immutable as 'select coalesce(a, b)';
create or replace function dbo.tsql_concat(a text, b text) returns text language sql immutable as 'select a || b';
do $$
begin
  if not exists (select 1 from pg_operator o join pg_namespace n on n.oid = o.oprnamespace
                 where n.nspname = 'dbo' and o.oprname = '+' and o.oprleft = 'text'::regtype and o.oprright = 'text'::regtype) then
    create operator dbo.+ (leftarg = text, rightarg = text, function = dbo.tsql_concat);
  end if;
end $$;
-- convert(varchar(n), x, 120): yyyy-mm-dd hh:mi:ss (the stand-in cuts it to n)
create or replace function dbo.tsql_convert120(x anyelement) returns text language sql stable as
  $$ select to_char(x::text::timestamp, 'YYYY-MM-DD HH24:MI:SS') $$;
-- dateadd(day, n, x): the stand-in quotes the date part
create or replace function dbo.dateadd(part text, n numeric, x timestamp) returns timestamp language sql immutable as
  $$ select x + n * ('1 ' || part)::interval $$;
