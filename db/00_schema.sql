-- 门户数据库（PostgreSQL，经 SQL Server 替身访问）：所有对象建在 dbo 模式下
create schema if not exists dbo;
